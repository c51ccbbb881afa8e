/*
 * Fills one ShenQi upgrade card. Init finds child Text and Image components by path and takes
 * ShenQi shenQiID - 1 from ZhuangBeiPool. SetShenQiShuXing then writes the level and bonus stats,
 * SetWuZi shows the resource costs, and SetShenQiImage picks the sprite and glow colour. Level 10
 * is treated as the maximum: costs are hidden and the second sprite is used. LevelUpShenQi asks
 * the ShenQi to level up and reruns the three display steps on success, and Update reruns SetWuZi
 * every frame so the cost colours follow the player's stock.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShenQiManager : MonoBehaviour {

    private ShenQi shenQi;
    [SerializeField]
    private UnityEngine.RectTransform shenQiRTransform;
    [SerializeField]
    private GameObject wuZiGO;

    public int shenQiID;
    private int shenQiLevel;
    //神器特效
    public GameObject[] shenQiTeXiao;

    private Image shenQi_Guang_Image;
    public Sprite[] shenQi_Guang_Sprite;
    private Image shenQi_Image;
    public Sprite[] shenQi_Sprite;

    private Text shenQiLevelText;
    private Text shenQiDamageBeiShuText;
    private Text shenQiDamageCDText;
    private Text shenQiJiNengCDText;
    private Text shenQiDuoBiText;
    private Text shenQiDuoBi_JiNengText;
    private Text shenQiBaoJiText;

    private GameObject muCaiGO;
    /// <summary>
    /// Last cost shown for this resource. It keeps its old value while the cost row is hidden.
    /// </summary>
    private long muCaiXiaoHao;
    private Text muCaiShuLiangText;
    /// <summary>
    /// GetWuZi sets each of these flags to true when its cost is hidden or within stock, and to
    /// false when the cost exceeds stock.
    /// </summary>
    private bool muCaiBool;
    private GameObject kuangShiGO;
    private long kuangShiXiaoHao;
    private Text kuangShiShuLiangText;
    private bool kuangShiBool;
    private GameObject zuanShiGO;
    private int zuanShiXiaoHao;
    private Text zuanShiShuLiangText;
    private bool zuanShiBool;

    private long wuZi_MuCai;
    private long wuZi_KuangShi;
    private int wuZi_ZuanShi;

    void Start ()
    {
        // Init must come first because the other steps use shenQi and the found components.
        // SetWuZi and SetShenQiImage also read the shenQiLevel that SetShenQiShuXing stores.
        Init();
        SetShenQiShuXing();
        SetWuZi();
        SetShenQiImage();
    }
    
    private void Init()
    {
        // shenQiID counts from 1, so ID 1 reads element 0.
        shenQi = ZhuangBeiPool.Instens.ShenQi[shenQiID - 1];
        // Each path is relative to this object. If a child is missing, Find returns null and the
        // chained GetComponent or .gameObject throws.
        shenQiLevelText = gameObject.transform.Find("ShenQi/Mask/ShuXing/Level/Text").GetComponent<Text>();
        shenQiDamageBeiShuText = gameObject.transform.Find("ShenQi/Mask/ShuXing/GongJi/Text").GetComponent<Text>();
        shenQiDamageCDText = gameObject.transform.Find("ShenQi/Mask/ShuXing/SuDu/Text").GetComponent<Text>();
        shenQiJiNengCDText = gameObject.transform.Find("ShenQi/Mask/ShuXing/JiNeng/Text").GetComponent<Text>();
        shenQiDuoBiText = gameObject.transform.Find("ShenQi/Mask/ShuXing/DuoBi/Text").GetComponent<Text>();
        shenQiDuoBi_JiNengText = gameObject.transform.Find("ShenQi/Mask/ShuXing/DuoBi_MoFa/Text").GetComponent<Text>();
        shenQiBaoJiText = gameObject.transform.Find("ShenQi/Mask/ShuXing/BaoJi/Text").GetComponent<Text>();

        muCaiGO = gameObject.transform.Find("WuZiXuQiu/WuZi/WuZi_MuCai").gameObject;
        muCaiShuLiangText = gameObject.transform.Find("WuZiXuQiu/WuZi/WuZi_MuCai/Text").GetComponent<Text>();
        kuangShiGO = gameObject.transform.Find("WuZiXuQiu/WuZi/WuZi_KuangShi").gameObject;
        kuangShiShuLiangText = gameObject.transform.Find("WuZiXuQiu/WuZi/WuZi_KuangShi/Text").GetComponent<Text>();
        zuanShiGO = gameObject.transform.Find("WuZiXuQiu/WuZi/WuZi_ZuanShi").gameObject;
        zuanShiShuLiangText = gameObject.transform.Find("WuZiXuQiu/WuZi/WuZi_ZuanShi/Text").GetComponent<Text>();

        shenQi_Image = gameObject.transform.Find("ShenQi/Mask/ShenQiMoXing/ShenQi_Image").GetComponent<Image>();
        shenQi_Guang_Image = gameObject.transform.Find("ShenQi/Mask/ShenQiMoXing/ShenQi_Guang").GetComponent<Image>();  
    }
    //设置神器属性
    private void SetShenQiShuXing()
    {
        // Caches the level for GetWuZi, SetShenQiImage and the failure message in LevelUpShenQi.
        shenQiLevel = shenQi.ShenQiLevel;
        if(shenQiLevel == 10)
        {
            wuZiGO.SetActive(false);
            // At max level the cost area is hidden and the stat panel's bottom offset drops from
            // 400 to 40, stretching the panel down over the freed space.
            shenQiRTransform.offsetMin = new Vector2(shenQiRTransform.offsetMin.x, 40);
        }
        else
        {
            wuZiGO.SetActive(true);
            shenQiRTransform.offsetMin = new Vector2(shenQiRTransform.offsetMin.x, 400);
        }
        //神器等级
        if (shenQiLevel == 10)
        {
            shenQiLevelText.text = "神器等级：" + shenQiLevel + " (满级)";
        }
        else
        {
            shenQiLevelText.text = "神器等级：" + shenQiLevel + " + 1";
        }
        //恢复火力倍数
        shenQiDamageBeiShuText.text = "攻击力加成：" + shenQi.ShenQiDamageUp + "倍";
        //恢复火力冷却
        shenQiDamageCDText.text = "攻击冷却减少：" + (shenQi.ShenQiDamageCdUp * 100).ToString("0.0") + "%";
        //恢复技能冷却
        shenQiJiNengCDText.text = "技能冷却减少：" + (shenQi.ShenQiSpellCdUp * 100).ToString("0.0") + "%";
        //增加躲闪率
        shenQiDuoBiText.text = "物理躲避增加：" + (shenQi.ShenQiDuoBiUp * 100).ToString("0.0") + "%";
        //增加法术躲闪率
        shenQiDuoBi_JiNengText.text = "魔法躲避增加：" + (shenQi.ShenQiSpellDuoBiUp * 100).ToString("0.0") + "%";
        //增加暴击率
        shenQiBaoJiText.text = "暴击机率增加：" + (shenQi.ShenQiBaoJiUp * 100).ToString("0.0") + "%";
    }
    //升级神器时需要的武资
    private void GetWuZi(long m,long k,int z)
    {
        // A zero cost or max level hides the row and counts as affordable; otherwise the cost is
        // formatted and compared with stock. For example, m = 500 with MuCaiShuLiang = 300 turns
        // the text red and sets muCaiBool to false.
        if(m == 0 || shenQiLevel == 10 )
        {
            muCaiGO.SetActive(false);
            muCaiBool = true;
        }
        else
        {
            muCaiGO.SetActive(true);
            muCaiXiaoHao = m;
            muCaiShuLiangText.text = PlayerDataModel.humanReadableByteCount(m);
            if(m > PlayerDataModel.GetInstance().MuCaiShuLiang)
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

        if(k == 0 || shenQiLevel == 10)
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


        if(z == 0 || shenQiLevel == 10)
        {
            zuanShiGO.SetActive(false);
            zuanShiBool = true;
        }
        else
        {
            zuanShiGO.SetActive(true);
            zuanShiXiaoHao = z;
            zuanShiShuLiangText.text = PlayerDataModel.humanReadableByteCount(z);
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

    private void SetWuZi()
    {
        wuZi_MuCai = shenQi.NeedMuCai;
        wuZi_KuangShi = shenQi.NeedKuangShi;
        wuZi_ZuanShi = shenQi.NeedZuanShi;
        GetWuZi(wuZi_MuCai,wuZi_KuangShi,wuZi_ZuanShi);
    }

    private void SetShenQiImage()
    {
        // Index 1 of shenQi_Sprite and shenQi_Guang_Sprite holds the max-level art and index 0 the
        // normal art, so both arrays need two entries. The glow colour then depends on shenQiID,
        // and IDs outside 1 to 6 keep the Image's current colour.
        if (shenQiLevel == 10)
        {
            shenQi_Image.sprite = shenQi_Sprite[1];
            shenQi_Guang_Image.sprite = shenQi_Guang_Sprite[1];
            switch (shenQiID)
            {
                case 1:
                    // The three-argument Color sets alpha to 1, and each channel ranges from 0 to
                    // 1.
                    shenQi_Guang_Image.color = new Color(1, 0, 1);
                    break;
                case 2:
                    shenQi_Guang_Image.color = new Color(0.3f,0.7f, 0.8f);
                    break;
                case 3:
                    shenQi_Guang_Image.color = new Color(1, 0.68f, 0);
                    break;
                case 4:
                    shenQi_Guang_Image.color = new Color(1,  0.4f, 0);
                    break;
                case 5:
                    shenQi_Guang_Image.color = new Color(1, 0, 1);
                    break;
                case 6:
                    shenQi_Guang_Image.color = new Color(1, 0, 0);
                    break;
                default:
                    break;
            }
        }
        else
        {
            shenQi_Image.sprite = shenQi_Sprite[0];
            shenQi_Guang_Image.sprite = shenQi_Guang_Sprite[0];
            switch (shenQiID)
            {
                case 1:
                    shenQi_Guang_Image.color = new Color(0, 1,  1);
                    break;
                case 2:
                    shenQi_Guang_Image.color = new Color(0.5f,0.5f, 0);
                    break;
                case 3:
                    shenQi_Guang_Image.color = new Color(0.5f,1,0);
                    break;
                case 4:
                    shenQi_Guang_Image.color = new Color(0, 0.5f, 1);
                    break;
                case 5:
                    shenQi_Guang_Image.color = new Color(0, 1, 1);
                    break;
                case 6:
                    shenQi_Guang_Image.color = new Color(1,  0.5f, 0);
                    break;
                default:
                    break;
            }
        }
    }

    //设置神器特效
    public void SetTeXiao()
    {
        // Activates only the entry at shenQiID - 1 and turns every other entry off. If shenQiID is
        // outside 1 to the array length, all entries end up off.
        for(int i = 0; i < shenQiTeXiao.Length; i++)
        {
            if(i == shenQiID - 1)
            {
                shenQiTeXiao[i].SetActive(true);
            }
            else
            {
                shenQiTeXiao[i].SetActive(false);
            }
        }
    }


    //物资足够时可以升级
    public  void LevelUpShenQi()
    {
        // ShenQiLevelUp reports success as a bool. On success the card is redrawn and
        // XuanZeGuanKa's SetDiTuJianZhuText runs.
        if(shenQi.ShenQiLevelUp())
        {
            XuanZeGuanKa.Instens.SetTiShi("神器等级+1", 0.1f);
            SetShenQiShuXing();
            SetWuZi();
            SetShenQiImage();
            XuanZeGuanKa.Instens.SetDiTuJianZhuText();
        }
        else
        {
            // On failure the message depends on the cached shenQiLevel: 10 gives the max-level
            // warning, and any other level gives the shortage warning.
            if(shenQiLevel == 10)
            {
                XuanZeGuanKa.Instens.SetTiShi_01("神器等级已上限!!", 0.1f);
            }
            else
            {
                XuanZeGuanKa.Instens.SetTiShi_01("物资不足!!", 0.1f);
            }
        }
    }
    private void Update()
    {
        // Runs every frame so the cost colours update when stock changes elsewhere; this also
        // rewrites the three cost texts each frame.
        SetWuZi();
    }
}
