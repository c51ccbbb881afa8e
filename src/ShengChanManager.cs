/*
 * Drives the upgrade panel for one production site, picked by shengChanID, with 1 and 2 handled.
 * Each frame, SetWuZi works out the materials the next upgrade costs from the site's level and
 * passes them to GetWuZi. GetWuZi shows each cost, colours it red when stock is short and records
 * whether it is covered, and SetText refreshes the site's stats. LeveUpShengChan checks those
 * flags, raises the level and deducts the costs. AddYuanGong and RemoveYuanGong move idle
 * population into or out of the site. All the figures live in PlayerDataModel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ShengChanManager : MonoBehaviour {
    public GameObject xuanZeGuanKaGO;//选择关卡脚本父物体
    XuanZeGuanKa xuanZeGuanKa;

    public Text shengChanLevel;
    public Text shengChanChanNeng;
    public Text shengChanKuCun_Max;
    public Text shengChanYuanGong_Max;
    public Text shengChanYuanGong;

    public int shengChanID;//生产地ID

    public GameObject muCaiGO;//木材材料
    long muCaiXiaoHao;//木材消耗
    Text muCaiShuLiangText;
    /// <summary>
    /// Set by GetWuZi and read by LeveUpShengChan; kuangShiBool and zuanShiBool work the same way.
    /// </summary>
    bool muCaiBool;//满足需求或者不满足需求

    public GameObject kuangShiGO;//矿石材料
    long kuangShiXiaoHao;//矿石消耗
    Text kuangShiShuLiangText;
    bool kuangShiBool;//满足需求或者不满足需求

    public GameObject zuanShiGO;//钻石材料
    int zuanShiXiaoHao;//钻石消耗
    Text zuanShiShuLiangText;
    bool zuanShiBool;//满足需求或者不满足需求
    long wuZi_MuCai;
    long wuZi_KuangShi;
    int wuZi_ZuanShi;
    public Button shengChanButton;
    public Button diTuButton;

    public Button zengJiaButton;
    public Button jianShaoButton;

    /// <summary>
    /// The site unlocks only when GuanKaLevel is strictly greater than this value.
    /// </summary>
    public int jieSuoTiaoJian;// 解锁限制
    // Use this for initialization
    void Start () {
        Init();
        // Checked only in Start; Update does not check it again.
        if(PlayerDataModel.GetInstance().GuanKaLevel>jieSuoTiaoJian)
        {
            shengChanButton.interactable = true;
            diTuButton.interactable = true;
        }else
        {

            shengChanButton.interactable = false;
            diTuButton.interactable = false;
        }
       
        SetText();
        SetWuZi();
    }
	
    void Init()
    {
        muCaiShuLiangText = muCaiGO.transform.Find("Text").GetComponent<Text>();
        kuangShiShuLiangText = kuangShiGO.transform.Find("Text").GetComponent<Text>();
        zuanShiShuLiangText = zuanShiGO.transform.Find("Text").GetComponent<Text>();

        xuanZeGuanKa = xuanZeGuanKaGO.GetComponent<XuanZeGuanKa>();
    }

    void SetText()
    {

        switch (shengChanID)
        {
            case 1://伐木场
                shengChanLevel.text = "等级:" + PlayerDataModel.GetInstance().FaMuChangLevel.ToString()+" + 1";
                shengChanChanNeng.text = "产能:" + PlayerDataModel.GetInstance().FaMuChangChanNeng.ToString();
                // The "+" parts describe the next level. The storage term is (level*2+1)*60, so
                // level 3 shows + 420.
                shengChanKuCun_Max.text = "最大库存:" + PlayerDataModel.GetInstance().FaMuChangKuCun_Max.ToString()+" + "+((PlayerDataModel.GetInstance().FaMuChangLevel*2+1)*60).ToString() ;
                shengChanYuanGong_Max.text = "员工上限:" + PlayerDataModel.GetInstance().FaMuChangSuShe_Max.ToString()+ " + 1" ;
                shengChanYuanGong.text = PlayerDataModel.GetInstance().RenKou_FaMuChang.ToString() + "/" + PlayerDataModel.GetInstance().FaMuChangSuShe_Max.ToString();
                break;
            case 2://矿石场
                shengChanLevel.text = "等级:" + PlayerDataModel.GetInstance().KuangShiChangLevel.ToString()+" + 1";
                shengChanChanNeng.text = "产能:" + PlayerDataModel.GetInstance().KuangShiChangChanNeng.ToString();
                shengChanKuCun_Max.text = "最大库存:" + PlayerDataModel.GetInstance().KuangShiChangKuCun_Max.ToString()+" + "+((PlayerDataModel.GetInstance().KuangShiChangLevel*2+1)*60).ToString() ;
                shengChanYuanGong_Max.text = "员工上限:" + PlayerDataModel.GetInstance().KuangShiChangSuShe_Max.ToString()+ " + 1";
                shengChanYuanGong.text = PlayerDataModel.GetInstance().RenKou_KuangChang.ToString() + "/" + PlayerDataModel.GetInstance().KuangShiChangSuShe_Max.ToString();
                break;
        }
    }

    void GetWuZi(long m,long k,int z)
    {
        // A zero cost hides the row and counts as met, so that material never blocks the upgrade.
        if (m==0)//木材消耗
        {
            muCaiGO.SetActive(false);
            muCaiBool = true;
        }
        else
        {
            muCaiGO.SetActive(true);
            muCaiXiaoHao = m;
            muCaiShuLiangText.text = PlayerDataModel.humanReadableByteCount(m);
            // A cost above stock turns the text red and marks the material unmet. A cost equal to
            // stock still counts as enough.
            if(m>PlayerDataModel.GetInstance().MuCaiShuLiang)
            {
                muCaiShuLiangText.color = Color.red;
                muCaiBool = false;
            }
            else
            {
                muCaiShuLiangText.color = Color.white;
                muCaiBool = true;
            }
        }

        if (k == 0)//矿石消耗
        {
            kuangShiGO.SetActive(false);
            kuangShiBool = true;
        }
        else
        {
            kuangShiGO.SetActive(true);
            kuangShiXiaoHao = k;
            kuangShiShuLiangText.text = PlayerDataModel.humanReadableByteCount(k);
            if (k > PlayerDataModel.GetInstance().KuangShiShuLiang)
            {
                kuangShiShuLiangText.color = Color.red;
                kuangShiBool = false;
            }
            else
            {
                kuangShiShuLiangText.color = Color.white;
                kuangShiBool = true;
            }
        }
        if (z==0)//钻石消耗
        {
            zuanShiGO.SetActive(false);
            zuanShiBool =true;
        }
        else
        {
            zuanShiGO.SetActive(true);
            zuanShiXiaoHao = z;
            zuanShiShuLiangText.text = PlayerDataModel.humanReadableByteCount(z) ;
            if (z > PlayerDataModel.GetInstance().BaoShi)
            {
                zuanShiShuLiangText.color = Color.red;
                zuanShiBool = false;
            }
            else
            {
                zuanShiShuLiangText.color = Color.white;
                zuanShiBool = true;
            }
        }
    }

    void SetWuZi()//当前需要的物资
    {//设置生产点中的提示薪资需求

        // For a shengChanID other than 1 or 2, the wuZi fields keep their last values.
        switch (shengChanID)
        {
            case 1://发木场
                switch (PlayerDataModel.GetInstance().FaMuChangLevel)
                {
                    case 0:
                        wuZi_MuCai=0;
                        wuZi_KuangShi = 0;
                        wuZi_ZuanShi = 0;
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                        // Convert.ToInt64 rounds the float product to the nearest whole number, so
                        // a capacity of 600 costs 480 wood.
                        wuZi_MuCai = System.Convert.ToInt64(PlayerDataModel.GetInstance().FaMuChangKuCun_Max * 0.8f);
                        wuZi_KuangShi = 0;
                        // Example: level 3 costs 15 diamonds.
                        wuZi_ZuanShi = PlayerDataModel.GetInstance().FaMuChangLevel*5;
                        break;
                    default:
                        wuZi_MuCai = System.Convert.ToInt64(PlayerDataModel.GetInstance().FaMuChangKuCun_Max * 0.8f);
                        // Ore is added from level 6 as (L-5)*(20+(L-5)*10). Level 7 gives 2*40 =
                        // 80 ore and 35 diamonds.
                        wuZi_KuangShi = System.Convert.ToInt64((PlayerDataModel.GetInstance().FaMuChangLevel-5)*(20+(PlayerDataModel.GetInstance().FaMuChangLevel-5)*10));
                        wuZi_ZuanShi = PlayerDataModel.GetInstance().FaMuChangLevel*5;
                        break;
                }
                break;

            case 2://矿石场
             
                switch (PlayerDataModel.GetInstance().KuangShiChangLevel)
                {
                    case 0:
                        wuZi_MuCai = 0;
                        wuZi_KuangShi =0;
                        wuZi_ZuanShi =0;
                        break;
                    default:
                        // Example: level 2 costs 2*(30+20) = 100 wood and 12 diamonds, plus 80% of
                        // the current ore capacity.
                        wuZi_MuCai = System.Convert.ToInt64(PlayerDataModel.GetInstance().KuangShiChangLevel *(30+PlayerDataModel.GetInstance().KuangShiChangLevel*10));
                        wuZi_KuangShi = System.Convert.ToInt64(PlayerDataModel.GetInstance().KuangShiChangKuCun_Max * 0.8f);
                        wuZi_ZuanShi = PlayerDataModel.GetInstance().KuangShiChangLevel*6;
                        break;
                }


                break;
        }
        GetWuZi(wuZi_MuCai, wuZi_KuangShi, wuZi_ZuanShi);
    }
    public void AddYuanGong(int renShu)
    {
        int xianYouKongXianRenKou = PlayerDataModel.GetInstance().RenKou_KongXian;//现有空闲人口
        // With no idle population, nothing moves and a hint is shown.
        if (xianYouKongXianRenKou == 0)
        {
            XuanZeGuanKa.Instens.SetTiShi_01("空闲人口不足！！",0.1f);
            return;
        }
        switch (shengChanID)
        {
            case 1://伐木场
                int suSheYuShu = PlayerDataModel.GetInstance().FaMuChangSuShe_Max - PlayerDataModel.GetInstance().RenKou_FaMuChang;//计算余数
                if (suSheYuShu == 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("宿舍人口已上限！！",0.1f);
                }
                // The idle count, the free dorm slots and the requested number all go to
                // PanDuanIntMin, and its result is what gets added. The full-dorm hint does not
                // skip this call.
                PlayerDataModel.GetInstance().AddRenKou_FaMuChang(PlayerDataModel.GetInstance().PanDuanIntMin(xianYouKongXianRenKou, suSheYuShu,renShu));
                break;
            case 2://矿石场
                int suSheYuShu2 = PlayerDataModel.GetInstance().KuangShiChangSuShe_Max - PlayerDataModel.GetInstance().RenKou_KuangChang;//计算余数
                if (suSheYuShu2 == 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("宿舍人口已上限！！",0.1f);
                }
                PlayerDataModel.GetInstance().AddRenKou_KuangChang(PlayerDataModel.GetInstance().PanDuanIntMin(xianYouKongXianRenKou, suSheYuShu2, renShu));
                break;
        }
        SetText();
    }
    public void RemoveYuanGong(int renShu)
    {
        switch (shengChanID)
        {
            case 1://伐木场
                int houTaiYouDuoShaoRenKou = PlayerDataModel.GetInstance().RenKou_FaMuChang;
                // Passes the site's current staff and the requested number to PanDuanIntMin and
                // adds the negated result.
                PlayerDataModel.GetInstance().AddRenKou_FaMuChang( - PlayerDataModel.GetInstance().PanDuanIntMin(houTaiYouDuoShaoRenKou,renShu));
                break;
            case 2://矿石场
                int houTaiYouDuoShaoRenKou2 = PlayerDataModel.GetInstance().RenKou_KuangChang;
                PlayerDataModel.GetInstance().AddRenKou_KuangChang(-PlayerDataModel.GetInstance().PanDuanIntMin(houTaiYouDuoShaoRenKou2, renShu));//-一旦减少的数字大于所拥有的数字，那既职减去所拥有的数量
                break;
        }
        SetText();
    }

    public void LeveUpShengChan()
    {
        // The flags come from the last SetWuZi call, which Update runs every frame, so they match
        // the current stock.
        if (muCaiBool && kuangShiBool && zuanShiBool)
        {//需要木材浴室 矿石 浴室钻石
            switch (shengChanID)
            {
                case 1://伐木场
                    PlayerDataModel.GetInstance().AddFaMuChangLevel();
                    xuanZeGuanKa.SetTiShi("伐木场等级+1",0.1f);
                    break;
                case 2://矿石场
                    PlayerDataModel.GetInstance().AddKuangShiChangLevel();
                    xuanZeGuanKa.SetTiShi("矿石场等级+1", 0.1f);
                    break;
            }
            // The wuZi amounts were worked out for the level before the upgrade. SetWuZi runs only
            // afterwards, so the next level's costs do not replace them before they are deducted.
            PlayerDataModel.GetInstance().RemoveMuCai(wuZi_MuCai);
            PlayerDataModel.GetInstance().RemoveKuangShi(wuZi_KuangShi);
            PlayerDataModel.GetInstance().RemoveZuanShi(wuZi_ZuanShi);
            SetText();
            // Works out the costs for the new level and refreshes the map building text held by
            // XuanZeGuanKa.
            SetWuZi();
            xuanZeGuanKa.SetDiTuJianZhuText();
        }else
        {
            xuanZeGuanKa.SetTiShi_01("物资不足!!",0.1f);
        }
    }
    /// <summary>
    /// Both run every frame, so costs, colours and flags follow resource changes made elsewhere.
    /// </summary>
    void Update () {
        SetWuZi();
        SetText();
    }
}
