/*
 * Pages through six heroes taken from HeroPool.Instens.SuoYouHero. The page count is fixed at 6,
 * so that list must hold at least six heroes. PanDuanImage reads the hero at dangQianYe - 1. It
 * fills the stats and skill icons when the hero's Level is at least 1, and shows question marks
 * otherwise. XianShiImage sets the picture separately. miaoShu and jiNeng are passed to the shared
 * TuJianManager panels, which are refilled when already open so they follow the page.
 */
using UnityEngine;
using UnityEngine.UI;

public class TuJian_Hero : MonoBehaviour
{
    public Button button_l;
    public Button button_r;
    public Text nameText;
    public Text HPText;
    public Text damageText;
    public Text levelText;
    public Text BaoJiText;
    public Text DamageCDText;
    public Text JiNengCDText;
    public Text DuoBiText;
    public Text DuoBi_JiNengText;
    public Text jiNengText;
    public Text ZDLText;

    [SerializeField]
    private TuJianManager tuJianManager;
    private string miaoShu;
    private JiNeng[] jiNeng;

    [SerializeField]
    private Button miaoShuButton;
    [SerializeField]
    private Button jiNengButton;

    [SerializeField]
    private Image[] jiNengImage;

    public Image image;//图鉴英雄
    /// <summary>
    /// A 1-based page from 1 to 6, kept in range by the paging buttons.
    /// </summary>
    private int dangQianYe;

    public Text dangQianText;//当前英雄页数的Text;

    // Use this for initialization
    void Start()
    {
        dangQianYe = 1;
        PanDuanImage();
        // Uses the same index as PanDuanImage, so the picture and the stats show the same hero.
        image.sprite = HeroPool.Instens.SuoYouHero[dangQianYe - 1].HeroSprite;
        dangQianText.text = dangQianYe.ToString() + "/6";
        miaoShuButton.onClick.AddListener(OpenMiaoShu);
        jiNengButton.onClick.AddListener(OpenJiNeng);
    }

    //打开描述窗口
    private void OpenMiaoShu()
    {
        tuJianManager.OpenJieShaoUI(miaoShu);
    }
    //打开技能窗口
    private void OpenJiNeng()
    {
        tuJianManager.OpenJiNengUI(jiNeng);
    }

    //判断解锁状态
    private void PanDuanImage()
    {
        Heros hero = HeroPool.Instens.SuoYouHero[dangQianYe - 1];
        // A hero counts as unlocked from Level 1. At Level 0 the page shows question marks.
        if (hero.Level >= 1)
        {
            image.color = Color.white;
            nameText.text = hero.ShengWuName;
            HPText.text = "血量：" + PlayerDataModel.humanReadableByteCount(hero.HpMax);
            damageText.text = "攻击：" + PlayerDataModel.humanReadableByteCount(hero.Damage);
            levelText.text = "等级：" + hero.Level;
            // For example, a DamageCD of 1.5 is shown as 1.50秒.
            DamageCDText.text = "攻速：" + hero.DamageCD.ToString("0.00") + "秒";
            // BaoJi, DuoBi and SpellDuoBi are fractions. For example, 0.2 is shown as 20.00%.
            BaoJiText.text = "暴击：" + (hero.BaoJi * 100).ToString("0.00") + "%";
            JiNengCDText.text = "魔速：" + hero.SpellCD.ToString("0.00") + "秒";
            DuoBiText.text = "躲闪：" + (hero.DuoBi * 100).ToString("0.00") + "%";
            DuoBi_JiNengText.text = "魔闪：" + (hero.SpellDuoBi * 100).ToString("0.00") + "%";
            jiNengText.text = "技能：";
            ZDLText.text = "战力：" + PlayerDataModel.humanReadableByteCount(hero.HeroZDL);
            miaoShu = hero.MiaoShu;
            jiNeng = hero.JiNeng;
            // All icons are hidden first so that slots left over from a hero with more skills do not
            // stay visible. jiNengImage must have at least as many slots as the hero has skills.
            for (int i = 0; i < jiNengImage.Length; i++)
            {
                jiNengImage[i].gameObject.SetActive(false);
            }
            for (int i = 0; i < jiNeng.Length; i++)
            {
                jiNengImage[i].gameObject.SetActive(true);
                jiNengImage[i].sprite = Resources.Load<Sprite>("JiNengSprites/" + jiNeng[i]);
            }
            // Refills any open popup with this hero's description and skills.
            if (tuJianManager.isOpenMiaoShuUI)
            {
                OpenMiaoShu();
            }
            if (tuJianManager.isOpenJiNengUI)
            {
                OpenJiNeng();
            }
        }
        else
        {
            image.color = Color.black;
            nameText.text = "？？？";
            HPText.text = "？？？";
            damageText.text = "？？？";
            levelText.text = "？？？";
            BaoJiText.text = "？？？";
            DamageCDText.text = "？？？";
            JiNengCDText.text = "？？？";
            DuoBiText.text = "？？？";
            DuoBi_JiNengText.text = "？？？";
            miaoShu = "？？？";
            jiNengText.text = "？？？";
            ZDLText.text = "？？？";
            jiNeng = hero.JiNeng;
            // Every icon is hidden, including slots left over from a hero with more skills.
            for (int i = 0; i < jiNengImage.Length; i++)
            {
                jiNengImage[i].gameObject.SetActive(false);
            }
            // The description panel, if open, is refilled with question marks.
            if (tuJianManager.isOpenMiaoShuUI)
            {
                OpenMiaoShu();
            }
            if (tuJianManager.isOpenJiNengUI)
            {
                OpenJiNeng();
            }
        }
    }

    //按钮向左
    public void ButtonLife()
    {
        // At page 1 the page stays 1 and is still redrawn.
        if (dangQianYe > 1)
        {
            dangQianYe--;
            PanDuanImage();
        }
        else
        {
            dangQianYe = 1;
            PanDuanImage();
        }
        // The picture is set after PanDuanImage. Its tint was already chosen there, white or
        // black.
        XianShiImage();
        dangQianText.text = dangQianYe.ToString() + "/6";
    }
    //按钮向右
    public void ButtonRight()
    {
        // The limit is the fixed 6, not the size of SuoYouHero.
        if (dangQianYe < 6)
        {
            dangQianYe++;
            PanDuanImage();
        }
        else
        {
            dangQianYe = 6;
            PanDuanImage();
        }
        XianShiImage();
        dangQianText.text = dangQianYe.ToString() + "/6";
    }

    /// <summary>
    /// Redraws the current hero's texts without changing the picture or the page text.
    /// </summary>
    public void DianJi()
    {
        PanDuanImage();
    }

    //图鉴英雄界面的图片显示
    private void XianShiImage()
    {
        image.sprite = HeroPool.Instens.SuoYouHero[dangQianYe - 1].HeroSprite;
    }
}
