/*
 * Pages through the bosses in BossPool.Instens.SuoYouBoss, one per page. Each page shows the
 * boss's stats, skill icons and drops for difficulty 0 or 1. XuanZeNanDu is the entry point:
 * PanDuanImage picks the boss for the 1-based page dangQianYe and decides whether that difficulty
 * is unlocked. It then calls SetWenBen or WeiJieSuo, and afterwards the unselected difficulty
 * button is dimmed. neiRong and jiNeng are kept for the shared TuJianManager panels, which are
 * refilled if already open. The paging buttons and DianJi all show difficulty 0.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 图鉴_魔王界面
/// </summary>
public class TuJian_Demons : MonoBehaviour
{
    public Button button_l;
    public Button button_r;
    [SerializeField]
    private Image puTongImage;
    [SerializeField]
    private Image jingYingImage;
    [SerializeField]
    private Image[] jiNengImage;
    [SerializeField]
    private GameObject[] diaoLuoGO;
    [SerializeField]
    private Image[] diaoLuoImage;
    [SerializeField]
    private Text[] diaoLuoLvText;

    /// <summary>
    /// Set only by PanDuanImage. Start and the paging buttons read boss.ShengWuSprite after
    /// XuanZeNanDu, so that the picture matches the new page.
    /// </summary>
    private Boss boss;
    public Text nameText;
    public Text HPText;
    public Text damageText;
    public Text spellDamageText;
    public Text shuXingText;
    public Text DamageCDText;
    public Text JiNengCDText;
    public Text DuoBiText;
    public Text DuoBi_JiNengText;
    public Text jiNengText;
    public Text diaoLuoText;

    [SerializeField]
    private TuJianManager tuJianManager;
    private string neiRong;
    private JiNeng[] jiNeng;

    [SerializeField]
    private Button miaoShuButton;
    [SerializeField]
    private Button jiNengButton;

    public Image image;//图鉴魔王
    /// <summary>
    /// A 1-based page number, ranging from 1 to the number of bosses.
    /// </summary>
    private int dangQianYe;

    public Text dangQianText;//当前魔王页数的Text;

    // Use this for initialization
    void Start()
    {
        dangQianYe = 1;
        // Must come before boss is read below, because boss stays null until PanDuanImage runs.
        XuanZeNanDu(0);
        image.sprite = boss.ShengWuSprite;
        dangQianText.text = dangQianYe.ToString() + "/" + BossPool.Instens.SuoYouBoss.Count.ToString();
        miaoShuButton.onClick.AddListener(OpenMiaoShu);
        jiNengButton.onClick.AddListener(OpenJiNeng);
    }

    //打开描述窗口
    private void OpenMiaoShu()
    {
        tuJianManager.OpenJieShaoUI(neiRong);
    }
    //打开技能窗口
    private void OpenJiNeng()
    {
        tuJianManager.OpenJiNengUI(jiNeng);
    }

    //判断解锁状态
    private void PanDuanImage(int nan)
    {
        // The page is 1-based, so page 1 reads element 0.
        boss = BossPool.Instens.SuoYouBoss[dangQianYe - 1];
        if (nan == 0)
        {
            // Difficulty 0 unlocks by level. For example, a GuanKaLevel of 12 unlocks pages 1 to
            // 12.
            if (PlayerDataModel.GetInstance().GuanKaLevel >= dangQianYe)
            {
                SetWenBen(nan);
            }
            else
            {
                WeiJieSuo();
            }
        }
        else
        {
            if (PlayerDataModel.GetInstance().GuanKaLevel>49)
            {
                // Difficulty 1 needs level above 49 and a TongGuan above 0 on the previous boss;
                // page 1 needs only the level. For example, page 5 checks element 3.
                if (dangQianYe == 1 || BossPool.Instens.SuoYouBoss[dangQianYe - 2].TongGuan > 0)
                {
                    SetWenBen(nan);
                }
                else
                {
                    WeiJieSuo();
                }
            }
            else
            {
                WeiJieSuo();
            }
        }
    }

    //设置属性文本
    private void SetWenBen(int nanDu)
    {
        image.color = Color.white;
        nameText.text = boss.ShengWuName;
        // Each _JB array is indexed by difficulty, so each one needs at least two entries for
        // difficulty 1.
        HPText.text = "血量：" + PlayerDataModel.humanReadableByteCount(boss.HpMax_JB[nanDu]);
        damageText.text = "攻击：" + PlayerDataModel.humanReadableByteCount(boss.Damage_JB[nanDu]);
        DamageCDText.text = "攻速：" + boss.DamageCD_JB[nanDu] + "秒";
        spellDamageText.text = "魔攻：" + PlayerDataModel.humanReadableByteCount(boss.SpellDamage_JB[nanDu]);
        shuXingText.text = "属性：" + boss.ShuXingString(boss.ShuXing_JB[nanDu]);
        JiNengCDText.text = "魔速：" + boss.SpellCD_JB[nanDu] + "秒";
        // Dodge is stored as a fraction. For example, 0.125 becomes 12.50%.
        DuoBiText.text = "闪避：" + (boss.DuoBi_JB[nanDu] * 100).ToString("0.00") + "%";
        DuoBi_JiNengText.text = "魔闪：" + (boss.SpellDuoBi_JB[nanDu] * 100).ToString("0.00") + "%";
        jiNengText.text = "技能：";
        diaoLuoText.text = "掉落：";
        neiRong = boss.MiaoShu;
        // Only 0 and 1 are handled. Any other nanDu leaves jiNeng as it was from the last page.
        switch (nanDu)
        {
            case 0:
                jiNeng = boss.BossJiNeng00;
                break;
            case 1:
                jiNeng = boss.BossJiNeng01;
                break;
        }
        for (int i = 0; i < jiNengImage.Length; i++)
        {
            jiNengImage[i].gameObject.SetActive(false);
        }
        // Assumes jiNengImage has at least as many slots as the selected skill list has entries.
        if (nanDu == 0)
        {
            for (int i = 0; i < boss.BossJiNeng00.Length; i++)
            {
                jiNengImage[i].gameObject.SetActive(true);
                jiNengImage[i].sprite = Resources.Load<Sprite>("JiNengSprites/" + boss.BossJiNeng00[i]);
            }
        }
        else
        {
            for (int i = 0; i < boss.BossJiNeng01.Length; i++)
            {
                jiNengImage[i].gameObject.SetActive(true);
                jiNengImage[i].sprite = Resources.Load<Sprite>("JiNengSprites/" + boss.BossJiNeng01[i]);
            }
        }
        // Refills any open popup with this page's text and skills, so the panel follows the page.
        if (tuJianManager.isOpenMiaoShuUI)
        {
            OpenMiaoShu();
        }
        if (tuJianManager.isOpenJiNengUI)
        {
            OpenJiNeng();
        }

        //掉落相关
        for (int i = 0; i < diaoLuoGO.Length; i++)
        {
            diaoLuoGO[i].SetActive(false);
        }
        // Pages up to 48 show the boss's own drop list; page 49 shows one fixed item at 30.0%;
        // later pages show no drops.
        if (nanDu == 0)
        {
            if (dangQianYe <= 48)
            {
                for (int i = 0; i < boss.DiaoLuo00.Length; i++)
                {
                    diaoLuoGO[i].SetActive(true);
                    diaoLuoImage[i].sprite = boss.DiaoLuo00[i].ZhuangBeiSprite;
                    // Every drop on a page shares one rate. The "00.0" format pads it, so 0.05
                    // becomes 05.0%.
                    diaoLuoLvText[i].text = (boss.DiaoLuoGaiLv00 * 100).ToString("00.0") + "%";
                }
            }
            else if (dangQianYe == 49)
            {
                diaoLuoGO[0].SetActive(true);
                diaoLuoImage[0].sprite = Resources.Load<Sprite>("ZhuangBeiSprites/Icon_ChongWuSiLiao");
                diaoLuoLvText[0].text = "30.0%";
            }
        }
        else
        {
            if (dangQianYe <= 48)
            {
                for (int i = 0; i < boss.DiaoLuo01.Length; i++)
                {
                    diaoLuoGO[i].SetActive(true);
                    diaoLuoImage[i].sprite = boss.DiaoLuo01[i].ZhuangBeiSprite;
                    diaoLuoLvText[i].text = (boss.DiaoLuoGaiLv01 * 100).ToString("00.0") + "%";
                }
            }
            else if (dangQianYe == 49)
            {
                diaoLuoGO[0].SetActive(true);
                diaoLuoImage[0].sprite = Resources.Load<Sprite>("ZhuangBeiSprites/Icon_ChongWuSiLiao");
                diaoLuoLvText[0].text = "30.0%";
            }
        }
    }
    //未解锁显示
    private void WeiJieSuo()
    {
        // The black tint hides the picture's colours.
        image.color = Color.black;
        nameText.text = "？？？";
        HPText.text = "？？？";
        damageText.text = "？？？";
        DamageCDText.text = "？？？";
        spellDamageText.text = "？？？";
        shuXingText.text = "？？？";
        JiNengCDText.text = "？？？";
        DuoBiText.text = "？？？";
        DuoBi_JiNengText.text = "？？？";
        jiNengText.text = "？？？";
        diaoLuoText.text = "？？？";
        neiRong = "？？？";
        // An empty list is passed, so an open skill panel shows no skills for a locked boss.
        jiNeng = new JiNeng[0];
        if (tuJianManager.isOpenMiaoShuUI)
        {
            OpenMiaoShu();
        }
        if (tuJianManager.isOpenJiNengUI)
        {
            OpenJiNeng();
        }
        for (int i = 0; i < jiNengImage.Length; i++)
        {
            jiNengImage[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < diaoLuoGO.Length; i++)
        {
            diaoLuoGO[i].SetActive(false);
        }
    }

    //选择难度执行的方法
    public void XuanZeNanDu(int nanDu)
    {
        // Must run before the button tints so that boss and the text are updated first. nanDu 0
        // dims jingYingImage, and any other value dims puTongImage.
        PanDuanImage(nanDu);
        if (nanDu == 0)
        {
            puTongImage.color = new Color(1, 1, 1, 1);
            jingYingImage.color = new Color(1, 1, 1, 0.5f);
        }
        else
        {
            puTongImage.color = new Color(1, 1, 1, 0.5f);
            jingYingImage.color = new Color(1, 1, 1, 1);
        }
    }
    //按钮向左
    public void ButtonLife()
    {
        // At page 1 the page stays 1 and is still redrawn at difficulty 0.
        if (dangQianYe > 1)
        {
            dangQianYe--;
            XuanZeNanDu(0);
        }
        else
        {
            dangQianYe = 1;
            XuanZeNanDu(0);
        }
        // Read after XuanZeNanDu, so boss already holds the new page's boss.
        image.sprite = boss.ShengWuSprite;
        dangQianText.text = dangQianYe.ToString() + "/" + BossPool.Instens.SuoYouBoss.Count.ToString();
    }
    //按钮向右
    public void ButtonRight()
    {
        // The upper bound comes from the current boss count rather than a fixed number.
        if (dangQianYe < BossPool.Instens.SuoYouBoss.Count)
        {
            dangQianYe++;
            XuanZeNanDu(0);
        }
        else
        {
            dangQianYe = BossPool.Instens.SuoYouBoss.Count;
            XuanZeNanDu(0);
        }
        image.sprite = boss.ShengWuSprite;
        dangQianText.text = dangQianYe.ToString() + "/" + BossPool.Instens.SuoYouBoss.Count.ToString();
    }

    public void DianJi()
    {
        // Redraws the current page at difficulty 0 without changing the picture or the page text.
        XuanZeNanDu(0);
    }

}
