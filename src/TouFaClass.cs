/*
 * One pullable hair. While it is held, Update calls BaDiao every renXing seconds; each call takes
 * one HP and reports a break to TouManager. Above 0 HP it swaps to a shorter sprite and draws a
 * new random renXing. At 0 HP it reports a success and deactivates the hair after 0.2 seconds.
 * OnButtonPressed starts and stops the hold through BaTouFa and SongKai.
 */
using UnityEngine;
using UnityEngine.UI;

public class TouFaClass : MonoBehaviour
{
    [SerializeField] int touFaHP;//头发血量
    [SerializeField] OnButtonPressed onButtonPressed;


    [SerializeField] private Sprite[] touFaSprites_01;//头发给的图片
    [SerializeField] private Sprite[] touFaSprites_02;//头发给的图片
    [SerializeField] private Sprite[] touFaSprites_03;//头发给的图片
    [SerializeField] private Image image;
    private Animator animator;
    //当前是否死亡
    private bool isDead;
    //头发重生时间
    private long zaiShengTime;

    //是否正在巴毛
    private bool isBaQi;

    //修改人心值
    [SerializeField] float renXing = 1.5f;


    private int baDuanCiShu;

    //记录最后一次是否按下
    private float lastIsDownTime;

    public void BaTouFa()
    {
        isBaQi = true;
        lastIsDownTime = Time.time;
        animator.SetTrigger("TouFa_BaQi");
    }


    public void SongKai()
    {
        isBaQi = false;
        animator.SetTrigger("TouFa_TanHui");
    }



    public void BaDuan()
    {
        isBaQi = false;
        animator.SetTrigger("TouFa_TanHui");
    }

    public void BaDiao()
    {
        touFaHP--;
        // baDuanCiShu picks the sprite set: the first break uses touFaSprites_02, later ones use
        // touFaSprites_03.
        baDuanCiShu++;
        TouManager.Instens.AddBaDuan();
        if (touFaHP <= 0)
        {
            TouManager.Instens.AddBaChengGong();
            animator.SetTrigger("TouFa_Duan_00");
            image.gameObject.SetActive(false);
            //稍后隐藏自身
            Invoke("XiaoHuiZiJi", 0.2f);

        }
        else
        {
            //设置isBaDuan
            onButtonPressed.isBaDuan = true;
            // isBaQi stays true here, so holding on keeps pulling. For example, with HP 3 and
            // renXing 2.5, the first break comes 2.5 s after the press and the next after the
            // newly drawn renXing.
            if (baDuanCiShu == 1)
            {
                animator.SetTrigger("TouFa_Duan_01");
                image.sprite = touFaSprites_02[Random.Range(0, touFaSprites_02.Length)];
            }
            else
            {
                animator.SetTrigger("TouFa_Duan_02");
                image.sprite = touFaSprites_03[Random.Range(0, touFaSprites_03.Length)];
            }
            //设置随机人性（随机人性不能在update中修改不然会影响到其他头发）
            renXing = Random.Range(1f, 4f);
            //每次变化取消size的change
            image.SetNativeSize();
        }

    }

    private void XiaoHuiZiJi()
    {
        gameObject.SetActive(false);
    }


    // Start is called before the first frame update
    void Start()
    {
        Init();
        // Random.Range(1, 4) with ints gives 1 to 3 breaks needed; renXing is drawn from 1 to 4
        // seconds.
        touFaHP = Random.Range(1, 4);
        renXing = Random.Range(1f, 4f);
        image.sprite = touFaSprites_01[Random.Range(0, touFaSprites_01.Length)];
    }

    private void Init()
    {
        if (null == animator)
        {
            animator = GetComponent<Animator>();
        }
        if (null == image)
        {
            image = GetComponent<Image>();
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (isBaQi)
        {
            // The timer restarts after each break, so breaks are renXing apart instead of being
            // measured from the press.
            if (Time.time - lastIsDownTime > renXing)
            {
                BaDiao();
                lastIsDownTime = Time.time;
            }

        }

    }




}
