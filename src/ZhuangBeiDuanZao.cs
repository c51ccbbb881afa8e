/*
 * Drives one forging panel for a single equipment item, picked from ZhuangBeiPool by heroID and a
 * 1-based baoWuID. Each OnEnable looks up its child widgets again, copies the level, cap and name
 * from the item, and draws a locked look when the level is 0. Every frame, Update refreshes the
 * wood and ore costs from the item and turns a cost red when it exceeds the player's stock.
 * DuanZao asks the item to forge. On success it shows a cap +10 message through XuanZeGuanKa and
 * refreshes the labels; on failure it shows a shortage message.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.UI;

public class ZhuangBeiDuanZao : MonoBehaviour
{
    public GameObject xuanZeGuanKaGO;
    private XuanZeGuanKa xuanZeGuanKa;
    private ZhuangBei zhuangBei;
    public int heroID;
    public int baoWuID;
    private string zhuangBeiName;
    private int level;
    private GameObject levelGO;
    private int levelMax;
    private Image iconImage;
    private Sprite zhuangBeiSprite;
    private string neiRong;
    private Button duanZaoButton;
    private GameObject muCaiGO;
    private long muCaiXiaoHao;
    private Text muCaiShuLiangText;
    private bool muCaiBool;
    private GameObject kuangShiGO;
    private long kuangShiXiaoHao;
    private Text kuangShiShuLiangText;
    private bool kuangShiBool;
    private GameObject zuanShiGO;
    private int zuanShiXiaoHao;
    private Text zuanShiShuLiangText;
    private bool zuanShiBool;
    private Text levelText;//等级数值文本
    private Text levelMaxText;//等级上限文本
    private Text nameText;//装备名称文本
    /// <summary>
    /// The order matters: Init assigns zhuangBei, GetNeiRong reads from it, and GengXinNeiRong and
    /// GetTextColor then use the fields GetNeiRong copied.
    /// </summary>
    private void OnEnable()
    {
        Init();
        GetNeiRong();
        GengXinNeiRong();
        GetTextColor();
        // Level 0 counts as not yet obtained. Multiplying the sprite by color (0,0,0,0.5) draws it
        // as a black silhouette at half opacity, and the level badge and forge button are hidden.
        if (level == 0)
        {
            levelGO.SetActive(false);
            duanZaoButton.gameObject.SetActive(false);
            iconImage.sprite = zhuangBeiSprite;
            iconImage.color = new Color(0,0,0,0.5f);
        }
        else
        {
            levelGO.SetActive(true);
            duanZaoButton.gameObject.SetActive(true);
            iconImage.sprite = zhuangBeiSprite;
            iconImage.color = new Color(1, 1, 1, 1f);
        }
    }
    private void Init()
    {
        // The paths are relative to this object. If a child is missing, Transform.Find returns
        // null and the GetComponent call that follows throws.
        levelGO= this.gameObject.transform.Find("Kuang/Level").gameObject;
        levelText = this.gameObject.transform.Find("Kuang/Level/Text").GetComponent<Text>();
        levelMaxText=this.gameObject.transform.Find("ShangXian/Text").GetComponent<Text>();
        nameText = this.gameObject.transform.Find("Name/Text").GetComponent<Text>();
        muCaiGO = this.gameObject.transform.Find("SuoXuWuZi/WuZi_MuCai").gameObject;
        kuangShiGO = this.gameObject.transform.Find("SuoXuWuZi/WuZi_KuangShi").gameObject;
        zuanShiGO = this.gameObject.transform.Find("SuoXuWuZi/WuZi_ZuanShi").gameObject;
        muCaiShuLiangText= this.gameObject.transform.Find("SuoXuWuZi/WuZi_MuCai/Text").GetComponent<Text>();
        kuangShiShuLiangText=this.gameObject.transform.Find("SuoXuWuZi/WuZi_KuangShi/Text").GetComponent<Text>();
        zuanShiShuLiangText=this.gameObject.transform.Find("SuoXuWuZi/WuZi_ZuanShi/Text").GetComponent<Text>();
        iconImage = this.gameObject.transform.Find("Kuang/Image").GetComponent<Image>();
        duanZaoButton= this.gameObject.transform.Find("Button").GetComponent<Button>();
        xuanZeGuanKa=xuanZeGuanKaGO.GetComponent<XuanZeGuanKa>();
        // baoWuID is 1-based: baoWuID 3 reads index 2 of the chosen hero's list. Only heroID
        // values 1 to 6 assign zhuangBei here.
        switch (heroID)
        {
            case 1:
                zhuangBei = ZhuangBeiPool.Instens.Hero01ZhuangBei[baoWuID - 1];
                break;
            case 2:
                zhuangBei = ZhuangBeiPool.Instens.Hero02ZhuangBei[baoWuID - 1];
                break;
            case 3:
                zhuangBei = ZhuangBeiPool.Instens.Hero03ZhuangBei[baoWuID - 1];
                break;
            case 4:
                zhuangBei = ZhuangBeiPool.Instens.Hero04ZhuangBei[baoWuID - 1];
                break;
            case 5:
                zhuangBei = ZhuangBeiPool.Instens.Hero05ZhuangBei[baoWuID - 1];
                break;
            case 6:
                zhuangBei = ZhuangBeiPool.Instens.Hero06ZhuangBei[baoWuID - 1];
                break;
        }
        zhuangBeiSprite = zhuangBei.ZhuangBeiSprite;
    }
    /// <summary>
    /// A cost of zero hides its widget and counts as affordable. Any other cost is shown through
    /// humanReadableByteCount and compared with stock using '&gt;', so an equal amount still counts
    /// as enough. For example, m = 500 with 300 wood shows red and sets muCaiBool to false.
    /// </summary>
    private void GetWuZi(long m,long k,int z)
    {
        if (m == 0)
        {
            muCaiGO.SetActive(false);
            muCaiBool = true;
        }
        else
        {
            muCaiGO.SetActive(true);
            muCaiXiaoHao = m;
            muCaiShuLiangText.text = PlayerDataModel.humanReadableByteCount(m);
            if (m > PlayerDataModel.GetInstance().MuCaiShuLiang)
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
        if (k==0)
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
        if (z==0)
        {
            zuanShiGO.SetActive(false);
            zuanShiBool = true;
        }
        else
        {
            zuanShiGO.SetActive(true);
            zuanShiXiaoHao = z;
            zuanShiShuLiangText.text = PlayerDataModel.humanReadableByteCount(z);
            // The diamond cost is compared against BaoShi.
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
    /// <summary>
    /// Red means the level has reached or passed its cap. For example, level 20 with cap 20 is red
    /// and level 19 is green.
    /// </summary>
    private void GetTextColor()
    {
        if (level>=levelMax)
        {
            levelText.color = Color.red;
        }
        else
        {
            levelText.color = Color.green;
        }
    }
    private long wuZi_MuCai;
    private long wuZi_KuangShi;
    private int wuZi_ZuanShi;
    /// <summary>
    /// The diamond cost is always 0 here, so the diamond widget stays hidden. Because Update calls
    /// this every frame, costs and colors follow stock changes without any explicit refresh.
    /// </summary>
    private void SetWuZi()
    {
        wuZi_MuCai = zhuangBei.NeedMuCai;
        wuZi_KuangShi = zhuangBei.NeedKuangShi;
        wuZi_ZuanShi = 0;
        GetWuZi(wuZi_MuCai, wuZi_KuangShi, wuZi_ZuanShi);
    }
    private void GetNeiRong()
    {
        level=zhuangBei.Level;
        levelMax=zhuangBei.LevelMax;
        zhuangBeiName = zhuangBei.ZhuangBeiName;
        neiRong = zhuangBei.NeiRong();
    }
    /// <summary>
    /// levelText is not written for level 0, since OnEnable hides its badge. The cap label always
    /// shows the current cap followed by a "+ 10" suffix.
    /// </summary>
    private void GengXinNeiRong()
    {
        if (level==0)
        {
            nameText.text = "???";
            levelMaxText.text = "等级上限："+ "???";
        }
        else
        {
            nameText.text = zhuangBeiName;
            levelText.text = "等级:" + level.ToString();
            levelMaxText.text = "等级上限：" + levelMax.ToString()+" + 10";
        }
        
    }

    /// <summary>
    /// Whether forging succeeds and what it costs is decided by zhuangBei.DuanZao(). Afterwards the
    /// panel re-reads the item so the new cap and color show. This needs Init to have run, because
    /// xuanZeGuanKa is assigned there.
    /// </summary>
    public void DuanZao()
    {
        if (zhuangBei.DuanZao())
        {
            xuanZeGuanKa.SetTiShi(zhuangBeiName + "等级上限+10", 0.1f);
            GetNeiRong();
            GengXinNeiRong();
            GetTextColor();
        }
        else
        {
            xuanZeGuanKa.SetTiShi_01("物资不足!!", 0.1f);
        }
    }
    private void Update()
    {
        SetWuZi();
    }
}
