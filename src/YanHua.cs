/*
 * Runs a firework loop on a UI object. OnEnable schedules FaShe, which moves the object to a
 * random launch point and starts it rising through Update. FaShe then schedules BaoZha, which
 * stops the rise, shows a random greeting and schedules the next FaShe. Both steps play their
 * sound only when XuanZeGuanKa.Instens.IsJingYin is 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class YanHua : MonoBehaviour
{
    [SerializeField]
    private Text wenBenText;
    [SerializeField]
    private Animator dongHua;
    [SerializeField]
    private AudioSource audioSource;
    [SerializeField]
    private AudioClip[] shengYin;
    [SerializeField]
    private Image image;

    /// <summary>
    /// True only between FaShe and BaoZha; while it is set, Update moves the object upward.
    /// </summary>
    private bool isFaShe;
    private float speed;
    Color[] color = new Color[] { Color.red, Color.white, Color.cyan, Color.green, Color.yellow };

    [SerializeField]
    private RectTransform[] zuoBiao;
    
    // Use this for initialization
    void Start()
    {
    }
    // Use this for initialization
    void OnEnable()
    {
        // The launch cycle starts again on every enable. Calls still scheduled from before the
        // object was hidden are cancelled first, so only one cycle runs.
        CancelInvoke();
        Invoke("FaShe", 0.5f);
    }
    //发射
    void FaShe()
    {
        // Uses world position, so the launch markers may sit under any parent. zuoBiao must not be
        // empty.
        gameObject.GetComponent<RectTransform>().position = zuoBiao[Random.Range(0, zuoBiao.Length)].position;
        if (XuanZeGuanKa.Instens.IsJingYin == 0)
        {
            audioSource.clip = shengYin[0];
            audioSource.Play();
        }
        dongHua.SetTrigger("FaShe");
        // Float Random.Range, in units per second. Update multiplies it by the frame time.
        speed = Random.Range(1f, 3f);
        image.color = color[Random.Range(0, color.Length)];
        isFaShe = true;
        // Each launch schedules one burst, and each burst schedules one launch, so the two
        // alternate.
        Invoke("BaoZha", Random.Range(0.8f, 3f));
    }

    //爆炸
    void BaoZha()
    {
        isFaShe = false;
        if (XuanZeGuanKa.Instens.IsJingYin == 0)
        {
            audioSource.clip = shengYin[1];
            audioSource.Play();
        }
        wenBenText.text = SuiJiWenBen();
        dongHua.SetTrigger("BaoZha");
        Invoke("FaShe", Random.Range(2f, 5f));
    }
    //隐藏
    private void YinCang()
    {
        gameObject.SetActive(false);
    }

    //随机文本
    private string SuiJiWenBen()
    {
        string[] s = new string[]{
            "新年快乐","万事如意","恭喜发财","事业顺利","事事顺心","身体健康","阖家幸福","笑口常开",
            "告别单身","抓宠必中","开箱大奖","学习进步","势力壮大","梦想成真","游戏大卖","一帆风顺",
            "六六大顺","十全十美","心想事成","万象更新","家庭幸福","出入平安","前途无量","拒绝盗版",
            "招财进宝","吉星高照","表白成功","papapa","boooom"
        };
        // Integer Random.Range, so any of the greetings can be picked.
        return s[Random.Range(0, s.Length)];
    }

    // Update is called once per frame
    void Update()
    {
        if (isFaShe)
        {
            // Translate works in the object's own space by default. For example, a speed of 2 over
            // a 0.02 second frame moves it 0.04 units.
            transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
    }
}
