/*
 * Drives the two shared codex popups: an introduction text panel and a skill list panel. Opening
 * either one hides the other, so at most one is open. isOpenMiaoShuUI and isOpenJiNengUI track
 * which one is open. The boss and hero page scripts read these flags to refill an open panel when
 * their page changes.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuJianManager : MonoBehaviour
{

    [SerializeField]
    private GameObject jieShaoUIGO;
    [SerializeField]
    private GameObject jiNengUIGO;

    [SerializeField]
    private Text jieShaoText;

    [SerializeField]
    private GameObject[] jiNengShuZuGO;
    [SerializeField]
    private Image[] jiNengIconImage;
    [SerializeField]
    private Text[] jiNengNameText;
    [SerializeField]
    private Text[] jiNengShuoMingText;

    /// <summary>
    /// Kept in step with jieShaoUIGO by OpenJieShaoUI, CloseJieShaoUI and OpenJiNengUI.
    /// </summary>
    public bool isOpenMiaoShuUI;
    public bool isOpenJiNengUI;

    // Use this for initialization
    void Start()
    {
    }
    //打开介绍描述窗口
    public void OpenJieShaoUI(string neiRong)
    {
        // Closing the skill panel also clears its flag, so page scripts stop refreshing it.
        if (jiNengUIGO.activeSelf)
        {
            jiNengUIGO.SetActive(false);
            isOpenJiNengUI = false;
        }
        jieShaoUIGO.SetActive(true);
        isOpenMiaoShuUI = true;
        jieShaoText.text = neiRong;
    }
    //关闭介绍描述窗口
    public void CloseJieShaoUI()
    {
        jieShaoUIGO.SetActive(false);
        isOpenMiaoShuUI = false;
    }

    //打开技能窗口
    public void OpenJiNengUI(JiNeng[] js)
    {
        if (jieShaoUIGO.activeSelf)
        {
            jieShaoUIGO.SetActive(false);
            isOpenMiaoShuUI = false;
        }
        jiNengUIGO.SetActive(true);
        isOpenJiNengUI = true;
        // Every slot is hidden first, so slots used by a longer list do not stay visible.
        for (int i = 0; i < jiNengShuZuGO.Length; i++)
        {
            jiNengShuZuGO[i].SetActive(false);
        }
        //利用数组来判断生成个数
        for (int i = 0; i < js.Length; i++)
        {
            jiNengShuZuGO[i].SetActive(true);
            // The icon is loaded from Resources under JiNengSprites/ plus the skill's string form.
            // The name and description come from GetJiNengXinXi for the same skill.
            jiNengIconImage[i].sprite = Resources.Load<Sprite>("JiNengSprites/" + js[i]);
            jiNengNameText[i].text = GetJiNengXinXi.Instens().JiNengName(js[i]);
            jiNengShuoMingText[i].text = GetJiNengXinXi.Instens().JiNengMiaoShu(js[i]);
        }
    }
    //关闭技能窗口
    public void CloseJiNengUI()
    {
        jiNengUIGO.SetActive(false);
        isOpenJiNengUI = false;
    }
    // Update is called once per frame
    void Update()
    {
    }
}
