using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the detail panel for a selected equipment item. GengXinText stores the hero, selection,
/// drop level and difficulty passed in, writes the name and description, and decides which action
/// buttons to show. All three are hidden unless LoadLevel_Int is 0. In that case the farm button
/// always shows, the forge button shows from GuanKaLevel 8 when the name is not "????", and the
/// dispatch button shows from GuanKaLevel 15. Each handler checks GuanKaLevel against the stored
/// drop level. It then hands zhuangBeiUIGO to XuanZeGuanKa.Instens.OpenCloseUI and opens the
/// matching screen, or shows a locked-stage message.
/// </summary>
public class ZhuangBeiManager : MonoBehaviour
{
    public GameObject zhuangBeiUIGO;
    private Text nameText;//显示装备名称
    private Text neiRongText;//显示装备内容

    private int heroID;//当前英雄ID


    [SerializeField]
    private Button quShuaButton;
    [SerializeField]
    private Button paiQianButton;
    [SerializeField]
    private Button duanZaoButton;
    private int diaoLuoLevel;
    private int nanDu;
    public int xuanZeID=1;
    /// <summary>
    /// Init runs here, so GengXinText relies on Start having run first; until then nameText and
    /// neiRongText are unassigned.
    /// </summary>
    void Start()
    {
        Init();
        quShuaButton.onClick.AddListener(QuShua);
        paiQianButton.onClick.AddListener(PaiQian);
        duanZaoButton.onClick.AddListener(DuanZao);
    }
    private void Init()
    {
        nameText = this.gameObject.transform.Find("ShuXing/Name/Name_Text").GetComponent<Text>();
        neiRongText = this.gameObject.transform.Find("ShuXing/NeiRong/NeiRong_Text").GetComponent<Text>();
        
    }

    /// <summary>
    /// d becomes diaoLuoLevel, which every button handler later checks, and n becomes nanDu, which
    /// is passed on with it.
    /// </summary>
    public void  GengXinText(int h, string zhuangBeiName, string neiRong, int xuanZe, int d, int n)
    {
        heroID = h;
        nameText.text = zhuangBeiName;
        neiRongText.text = neiRong;
        xuanZeID = xuanZe;
        diaoLuoLevel = d;
        nanDu = n;
        if (PlayerDataModel.GetInstance().LoadLevel_Int==0)
        {
            quShuaButton.gameObject.SetActive(true);
            // For example, GuanKaLevel 10 shows the forge button but not the dispatch button,
            // which needs 15.
            if (PlayerDataModel.GetInstance().GuanKaLevel >= 8&&zhuangBeiName!="????")
            {
                duanZaoButton.gameObject.SetActive(true);
            }
            else
            {
                duanZaoButton.gameObject.SetActive(false);
            }
            if (PlayerDataModel.GetInstance().GuanKaLevel >= 15)
            {
                paiQianButton.gameObject.SetActive(true);
            }
            else
            {
                paiQianButton.gameObject.SetActive(false);
            }
        }
        else
        {
            quShuaButton.gameObject.SetActive(false);
            paiQianButton.gameObject.SetActive(false);
            duanZaoButton.gameObject.SetActive(false);
        }
    }

    public void QuShua()
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel>=diaoLuoLevel)
        {
            XuanZeGuanKa.Instens.OpenCloseUI(zhuangBeiUIGO);
            XuanZeGuanKa.Instens.OpenGuanKa(diaoLuoLevel, nanDu);
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("关卡未解锁！！",0.1f);
        }
    }
    public void PaiQian()
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel >= diaoLuoLevel)
        {
            XuanZeGuanKa.Instens.OpenCloseUI(zhuangBeiUIGO);
            XuanZeGuanKa.Instens.OpenPaiQianDaTing(diaoLuoLevel, nanDu);
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("关卡未解锁！！", 0.1f);
        }
    }
    //锻造
    public void DuanZao()
    {
        if (PlayerDataModel.GetInstance().GuanKaLevel >= diaoLuoLevel)
        {
            XuanZeGuanKa.Instens.OpenCloseUI(zhuangBeiUIGO);
            XuanZeGuanKa.Instens.OpenDuanZao(heroID);
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("关卡未解锁！！", 0.1f);
        }
    }
}
