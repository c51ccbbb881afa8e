/*
 * Drives a paged viewer over ChongWuPool.Instens.YiZhuaChongWu, which holds one list per ShuXing
 * value, and shows one entry per page. XuanZeShuXing picks the list and resets to page 0, and the
 * arrow handlers move the page. Each of these paths ends in SetChongWuXinXi, which either writes
 * placeholders for an empty list or loads the page's entry into chongWuClass and calls
 * GengXinXinXi to draw it. The carry, level-up, evolve and preview handlers all act on that stored
 * chongWuClass, so a page must have been loaded first. Cost rows are colored by comparing each
 * cost with PlayerDataModel.GetInstance().
 */
using UnityEngine;
using UnityEngine.UI;

public class ChongWuUI : MonoBehaviour
{
    /// <summary>
    /// Entry currently on screen. It is set only in SetChongWuXinXi, when the list is non-empty,
    /// and is read by the carry, level, evolve and preview handlers. After switching to an empty
    /// list it still holds the last entry shown.
    /// </summary>
    private ChongWuClass chongWuClass;
    //页数
    private int dangQianYe = 0;
    //属性
    private int dangQianShuXing;

    /// <summary>
    /// Name label. GengXinXinXi also sets its color from the rarity string, and the empty-list
    /// branch resets that color to white.
    /// </summary>
    [SerializeField]
    private Text chongWuNameText;
    [SerializeField]
    private Text chongWuHuaShiText;
    [SerializeField]
    private Text chongWuLevelText;
    [SerializeField]
    private Text chongWuXiYouDuText;
    [SerializeField]
    private Text chongWuShuXingText;
    [SerializeField]
    private Text chongWuJinHuaText;
    [SerializeField]
    private Text chongWuHPUpText;
    [SerializeField]
    private Text chongWuDamageUpText;

    /// <summary>
    /// Shows the one-based page as "page/count", or "0/0" for an empty list.
    /// </summary>
    [SerializeField]
    private Text chongWuYeShuText;
    
    
    //加成
    [SerializeField]
    private GameObject speedUp;
    /// <summary>
    /// Like speedUp above, each bonus row here must have a Text component on its first child, which
    /// GengXinXinXi rewrites along with its color. A row is hidden whenever its value is zero.
    /// </summary>
    [SerializeField]
    private GameObject spellSpeedUp;
    [SerializeField]
    private GameObject duoBiUp;
    [SerializeField]
    private GameObject spellDuoBiUp;
    [SerializeField]
    private GameObject baoJiUp;
    [SerializeField]
    private GameObject bossSpeedDown;
    [SerializeField]
    private GameObject bossSpellSpeedDown;
    [SerializeField]
    private GameObject bossDuoBiDown;
    [SerializeField]
    private GameObject bossSpellDuoBiDown;
    [SerializeField]
    private GameObject bossDiaoLuoUp;



    /// <summary>
    /// GengXinXinXi turns on at most one of these two buttons per refresh, depending on the level
    /// and evolution state.
    /// </summary>
    [SerializeField]
    private Button shengJiButton;
    [SerializeField]
    private Button jinHuaButton;
    /// <summary>
    /// After a refresh with an entry, exactly one of the carry and un-carry buttons is active. Both
    /// are hidden for an empty list.
    /// </summary>
    [SerializeField]
    private Button xieDaiButton;
    [SerializeField]
    private Button buXieDaiButton;

    /// <summary>
    /// The arrows are only made non-interactable here. LiftButton and RightButton also check the
    /// page bounds themselves before moving.
    /// </summary>
    [SerializeField]
    private Button liftButton;
    [SerializeField]
    private Button rightButton;
    [SerializeField]
    private Button fangDaButton;
    [SerializeField]
    private Button wenHaoButton;

    //需求

    [SerializeField]
    private GameObject xuQiu;
    /// <summary>
    /// Each cost row must hold a Text on its first child. XuQiuNeiRong writes the amount there and
    /// hides the row when the amount is zero.
    /// </summary>
    [SerializeField]
    private GameObject exp;
    [SerializeField]
    private GameObject muCai;
    [SerializeField]
    private GameObject kuangShi;
    [SerializeField]
    private GameObject siLiao;
    [SerializeField]
    private GameObject zuanShi;

    [SerializeField]
    private Image chongWuImage;
    [SerializeField]
    private Image shuXingImage;
    /// <summary>
    /// Filled from chongWuClass only when the preview is opened.
    /// </summary>
    [SerializeField]
    private Image chongWuYuLanImage;

    [SerializeField]
    private GameObject chongWuShuoMing;
    [SerializeField]
    private GameObject chongWuYuLan;

    //更新属性
    public void XuanZeShuXing(int shuXing)
    {
        // The int is cast to the ShuXing enum to pick the list, so it must be a value
        // YiZhuaChongWu can be indexed with.
        dangQianShuXing = shuXing;
        // The page is reset because the old index may be past the end of the newly chosen list.
        dangQianYe = 0;
        SetChongWuXinXi();
    }
    //设置神灵的属性
    public void SetChongWuXinXi()
    {


        //左右开关
        liftButton.interactable = !(dangQianYe == 0);
        // With 3 entries, index 2 is the last page and disables the right arrow. For an empty
        // list, Count - 1 is -1, so this line leaves the right arrow interactable. The else branch
        // below then disables both arrows.
        rightButton.interactable = !(dangQianYe == (ChongWuPool.Instens.YiZhuaChongWu[(ShuXing)dangQianShuXing].Count - 1));
        
        


        //读取信息，判断信息是啥样的
        if (ChongWuPool.Instens.YiZhuaChongWu[(ShuXing)dangQianShuXing].Count > 0)
        {

            
            
            //读取页数信息
            chongWuClass = ChongWuPool.Instens.YiZhuaChongWu[(ShuXing)dangQianShuXing][dangQianYe];
            //写信息
            GengXinXinXi();

            // Written after GengXinXinXi. For example, index 0 of 3 entries shows "1/3".
            chongWuYeShuText.text = (dangQianYe + 1) + "/" + ChongWuPool.Instens.YiZhuaChongWu[(ShuXing)dangQianShuXing].Count;

        }
        else
        {
            // Empty list: there is no entry to read, so the detail texts become "???"
            // placeholders. The action buttons, the images and all ten bonus rows are hidden.
            chongWuYeShuText.text =  "0/0";
            //需求
            xuQiu.SetActive(false);
            //基础按钮开关
            shengJiButton.gameObject.SetActive(false);
            //突破开关
            jinHuaButton.gameObject.SetActive(false);
            //携带开关
            xieDaiButton.gameObject.SetActive(false);
            buXieDaiButton.gameObject.SetActive(false);
            //左右开关
            liftButton.interactable = false;
            rightButton.interactable = false;

            //名字颜色
            chongWuNameText.color = Color.white;
            // The rarity color is reset here because GengXinXinXi only ever sets it. Without this,
            // a previously colored entry would tint the placeholders.
            chongWuXiYouDuText.color = Color.white;
            //名字
            chongWuNameText.text = "???";
            //画师
            chongWuHuaShiText.text = "画师:???";
            //等级
            chongWuLevelText.text = "等级:?/?";
            //进化
            chongWuJinHuaText.text = "进化:?/?";
            //属性
            chongWuShuXingText.text = "属性:?";
            // The attribute icon, portrait and zoom button are hidden together. GengXinXinXi turns
            // each of them back on.
            shuXingImage.gameObject.SetActive(false);
            //稀有度
            chongWuXiYouDuText.text = "???";
            //立绘
            chongWuImage.gameObject.SetActive(false);
            fangDaButton.gameObject.SetActive(false);
            //英雄血量
            chongWuHPUpText.text = "英雄血量 + ???";
            //英雄攻击
            chongWuDamageUpText.text = "英雄攻击 + ???";


            //加成
            speedUp.SetActive(false);
            // All ten rows are hidden, so none of the previous entry's bonus values stay visible.
            spellSpeedUp.SetActive(false);
            duoBiUp.SetActive(false);
            spellDuoBiUp.SetActive(false);
            baoJiUp.SetActive(false);
            bossSpeedDown.SetActive(false);
            bossSpellSpeedDown.SetActive(false);
            bossDuoBiDown.SetActive(false);
            bossSpellDuoBiDown.SetActive(false);
            bossDiaoLuoUp.SetActive(false);

        }
    }
    
    /// <summary>
    /// Draws chongWuClass into every detail field but leaves the page label and arrows alone, so
    /// LevelUp and JinHuaUp can call it directly after changing the entry. The evolution cap used
    /// here is ChongWuName.Length - 1; a length of 3 gives a cap of 2 and a label such as "进化:1/2".
    /// A JinJie above 1 is appended to the name, so JinJie 3 shows "name+3", while JinJie 0 or 1
    /// shows the bare name.
    /// </summary>
    public void GengXinXinXi()
    {
        //判断当前神灵级别是否达到顶峰
        if (chongWuClass.Level >= chongWuClass.LevelMax && chongWuClass.JinHua >= chongWuClass.ChongWuName.Length - 1)
        {
            // Fully maxed state, with level at or above LevelMax and evolution at the cap: no cost
            // and no upgrade button is shown. Below LevelMax, the level costs are shown and SiLiao
            // and ZuanShi are passed as 0 so their rows hide. At exactly LevelMax with evolution
            // below the cap, the evolve costs are shown and the three level resources are passed
            // as 0.
            xuQiu.SetActive(false);
            //基础按钮开关
            shengJiButton.gameObject.SetActive(false);
            //突破开关
            jinHuaButton.gameObject.SetActive(false);
        }

        // 判断等级
        else if (chongWuClass.Level < chongWuClass.LevelMax)
        {


            //写资料需求信息
            XuQiuNeiRong(chongWuClass.NeedEXP, chongWuClass.NeedMuCai, chongWuClass.NeedKuangShi, 0, 0);
            //需求
            xuQiu.SetActive(true);
            //基础按钮开关
            shengJiButton.gameObject.SetActive(true);
            //突破开关
            jinHuaButton.gameObject.SetActive(false);

        }

        //等级升满，判断进化量
        else if (chongWuClass.Level == chongWuClass.LevelMax && chongWuClass.JinHua < chongWuClass.ChongWuName.Length - 1)
        {

            //写资料需求信息
            XuQiuNeiRong(0, 0, 0, chongWuClass.NeedSiLiao, chongWuClass.NeedZuanShi);
            //需求
            xuQiu.SetActive(true);
            //基础按钮开关
            shengJiButton.gameObject.SetActive(false);
            //突破开关
            jinHuaButton.gameObject.SetActive(true);

        }

        //携带切换
        if(chongWuClass.XieDai==1)
        {
            // XieDai equal to 1 shows only the un-carry button; any other value shows only the
            // carry button.
            xieDaiButton.gameObject.SetActive(false);
            buXieDaiButton.gameObject.SetActive(true);
        }
        else
        {
            xieDaiButton.gameObject.SetActive(true);
            buXieDaiButton.gameObject.SetActive(false);
        }



        //写资料
        //名字
        chongWuNameText.text = chongWuClass.JinJie>1? chongWuClass.CWName + "+" + chongWuClass.JinJie.ToString(): chongWuClass.CWName;
        //画师
        chongWuHuaShiText.text = "画师:" + chongWuClass.ChongWuHuaShi;
        //等级
        chongWuLevelText.text = "等级:" + chongWuClass.Level + "/" + chongWuClass.LevelMax;
        //进化
        chongWuJinHuaText.text = "进化:" + chongWuClass.JinHua + "/" + (chongWuClass.ChongWuName.Length-1);
        //属性
        chongWuShuXingText.text = "属性:" + chongWuClass.ShuXing_String;
        // The attribute icon may have been hidden by an empty list, so it is re-enabled before its
        // sprite is set.
        shuXingImage.gameObject.SetActive(true);
        shuXingImage.sprite = chongWuClass.ShuXingSprite;
        //稀有度
        chongWuXiYouDuText.text = chongWuClass.XiYouDu_String;
        //立绘
        chongWuImage.gameObject.SetActive(true);
        // Re-enables the portrait and zoom button, which Start and the empty-list branch can hide.
        fangDaButton.gameObject.SetActive(true);
        chongWuImage.sprite = chongWuClass.JingLingTu;
        //颜色
        switch (chongWuClass.XiYouDu_String)
        {
            // Only these four rarity strings set a color. Any other string leaves the name and
            // rarity colors from the previous entry in place.
            case "普通":
                chongWuNameText.color = Color.white;
                chongWuXiYouDuText.color = Color.white;
                break;
            case "稀有":
                // The Color components are red, green and blue in the range 0 to 1, and the
                // three-argument constructor sets alpha to 1.
                chongWuNameText.color = new Color(0, 0.5f, 1);
                chongWuXiYouDuText.color = new Color(0, 0.5f, 1);
                break;
            case "史诗":
                chongWuNameText.color = new Color(1, 0, 1);
                chongWuXiYouDuText.color = new Color(1, 0, 1);
                break;
            case "传说":
                chongWuNameText.color = new Color(1, 0.7f, 0);
                chongWuXiYouDuText.color = new Color(1, 0.7f, 0);
                break;
        }
        //英雄血量
        chongWuHPUpText.text = "英雄血量 +" + PlayerDataModel.humanReadableByteCount(chongWuClass.HPUp);
        //英雄攻击
        chongWuDamageUpText.text = "英雄攻击 +" + PlayerDataModel.humanReadableByteCount(chongWuClass.DamageUp);


        //加成
        //英雄速度

        if (chongWuClass.SpeedUp>0||(chongWuClass.SpeedUp<0&& chongWuClass.SpeedUp<1))
        {
            // This test reduces to SpeedUp != 0, because any negative value is also below 1. A
            // zero value hides the row.
            speedUp.SetActive(true);
            if (chongWuClass.SpeedUp < 0)
            {
                // Negative value: Substring(1) drops the leading minus sign from the percent text.
                // For example, -0.25 becomes -25 and is shown as "+ 25%". In every bonus row, red
                // marks a negative field and green a positive one.
                speedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻冷却 + " + (chongWuClass.SpeedUp * 100).ToString().Substring(1) + "%";
                speedUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                // Positive value: 0.25 becomes 25 and is shown as "- 25%". For both hero cooldown
                // rows, a positive field is written with a minus sign.
                speedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻冷却 - " + (chongWuClass.SpeedUp * 100).ToString() + "%";
                speedUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            speedUp.SetActive(false);
        }


        //英雄技能速度
        if (chongWuClass.SpellSpeedUp > 0 || (chongWuClass.SpellSpeedUp < 0 && chongWuClass.SpellSpeedUp < 1))
        {
            // Same non-zero test and sign mapping as the normal attack cooldown row above.
            spellSpeedUp.SetActive(true);
            if (chongWuClass.SpellSpeedUp < 0)
            {
                spellSpeedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能冷却 + " + (chongWuClass.SpellSpeedUp * 100).ToString().Substring(1) + "%";
                spellSpeedUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                spellSpeedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能冷却 - " + (chongWuClass.SpellSpeedUp * 100).ToString() + "%";
                spellSpeedUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            spellSpeedUp.SetActive(false);
        }


        //英雄普攻躲避
        if (chongWuClass.DuoBiUp > 0 || (chongWuClass.DuoBiUp < 0 && chongWuClass.DuoBiUp < 1))
        {
            duoBiUp.SetActive(true);
            if (chongWuClass.DuoBiUp < 0)
            {
                // Unlike the cooldown rows, the dodge and crit rows write a negative value with a
                // minus sign and a positive one with a plus.
                duoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻躲避 - " + (chongWuClass.DuoBiUp * 100).ToString().Substring(1) + "%";
                duoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                duoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻躲避 + " + (chongWuClass.DuoBiUp * 100).ToString() + "%";
                duoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            duoBiUp.SetActive(false);
        }

        //英雄技能躲避
        if (chongWuClass.SpellDuoBiUp > 0 || (chongWuClass.SpellDuoBiUp < 0 && chongWuClass.SpellDuoBiUp < 1))
        {
            spellDuoBiUp.SetActive(true);
            if (chongWuClass.SpellDuoBiUp < 0)
            {
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能躲避 - " + (chongWuClass.SpellDuoBiUp * 100).ToString().Substring(1) + "%";
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能躲避 + " + (chongWuClass.SpellDuoBiUp * 100).ToString() + "%";
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            spellDuoBiUp.SetActive(false);
        }


        //英雄暴击
        if (chongWuClass.BaoJiUp > 0 || (chongWuClass.BaoJiUp < 0 && chongWuClass.BaoJiUp < 1))
        {
            baoJiUp.SetActive(true);
            if (chongWuClass.BaoJiUp < 0)
            {
                // Same mapping as the dodge rows. For example, -0.25 shows "- 25%" in red.
                baoJiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄暴击几率 - " + (chongWuClass.BaoJiUp * 100).ToString().Substring(1) + "%";
                baoJiUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                baoJiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄暴击几率 + " + (chongWuClass.BaoJiUp * 100).ToString() + "%";
                baoJiUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            baoJiUp.SetActive(false);
        }

        //魔王速度减少
        if (chongWuClass.BossSpeedDown > 0 || (chongWuClass.BossSpeedDown < 0))
        {
            // The boss rows test x > 0 || x < 0, which is the same non-zero check. For boss
            // cooldown, a positive value gets a plus sign in green and a negative one a minus sign
            // in red.
            bossSpeedDown.SetActive(true);
            if (chongWuClass.BossSpeedDown < 0)
            {
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻冷却 - " + (chongWuClass.BossSpeedDown * 100).ToString().Substring(1) + "%";
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻冷却 + " + (chongWuClass.BossSpeedDown * 100).ToString() + "%";
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossSpeedDown.SetActive(false);
        }


        //魔王技能速度减少
        if (chongWuClass.BossSpellSpeedDown > 0 || (chongWuClass.BossSpellSpeedDown < 0))
        {
            // Same mapping as the boss normal attack cooldown row.
            bossSpellSpeedDown.SetActive(true);
            if (chongWuClass.BossSpellSpeedDown < 0)
            {
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能冷却 - " + (chongWuClass.BossSpellSpeedDown * 100).ToString().Substring(1) + "%";
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能冷却 + " + (chongWuClass.BossSpellSpeedDown * 100).ToString() + "%";
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossSpellSpeedDown.SetActive(false);
        }


        //魔王普攻躲避减少
        if (chongWuClass.BossDuoBiDown > 0 || (chongWuClass.BossDuoBiDown < 0))
        {
            bossDuoBiDown.SetActive(true);
            if (chongWuClass.BossDuoBiDown < 0)
            {
                // Boss dodge is the reverse of boss cooldown: a negative value gets a plus sign in
                // red, and a positive one a minus sign in green.
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻躲避 + " + (chongWuClass.BossDuoBiDown * 100).ToString().Substring(1) + "%";
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻躲避 - " + (chongWuClass.BossDuoBiDown * 100).ToString() + "%";
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossDuoBiDown.SetActive(false);
        }



        //魔王技能躲避减少
        if (chongWuClass.BossSpellDuoBiDown > 0 || (chongWuClass.BossSpellDuoBiDown < 0))
        {
            bossSpellDuoBiDown.SetActive(true);
            if (chongWuClass.BossSpellDuoBiDown < 0)
            {
                // Same reversed mapping as the boss normal attack dodge row above.
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能躲避 + " + (chongWuClass.BossSpellDuoBiDown * 100).ToString().Substring(1) + "%";
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能躲避 - " + (chongWuClass.BossSpellDuoBiDown * 100).ToString() + "%";
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossSpellDuoBiDown.SetActive(false);
        }



        //魔王掉落几率
        if (chongWuClass.BossDiaoLuoUp > 0 || (chongWuClass.BossDiaoLuoUp < 0))
        {
            bossDiaoLuoUp.SetActive(true);
            if (chongWuClass.BossDiaoLuoUp < 0)
            {
                // The drop chance row writes a minus sign for a negative value and a plus sign for
                // a positive one.
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().text = "魔王掉落几率 - " + (chongWuClass.BossDiaoLuoUp * 100).ToString().Substring(1) + "%";
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().text = "魔王掉落几率 + " + (chongWuClass.BossDiaoLuoUp * 100).ToString() + "%";
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossDiaoLuoUp.SetActive(false);
        }


    }



    //需求信息写入
    private void XuQiuNeiRong(long needEXP, long needMuCai,long needKuangShi,int needSiLiao,int needZuanShi)
    {
        //如果经验为0
        if (needEXP == 0)
        {
            // A zero amount is the signal to hide a row. This is how GengXinXinXi shows only the
            // resources for the current upgrade step.
            exp.SetActive(false);
        }
        else
        {
            exp.transform.GetChild(0).GetComponent<Text>().text =PlayerDataModel.humanReadableByteCount(needEXP);
            // The text turns red when the cost exceeds the player's current EXP. A cost exactly
            // equal to the stock stays white: a need of 500 with 500 held is white, and with 499
            // held it is red.
            if(needEXP> PlayerDataModel.GetInstance().EXP)
            {
                exp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                exp.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            // The row is activated only after its text and color are set.
            exp.SetActive(true);
        }
        
        //木材
        if (needMuCai == 0)
        {
            muCai.SetActive(false);
        }
        else
        {
            muCai.transform.GetChild(0).GetComponent<Text>().text = PlayerDataModel.humanReadableByteCount(needMuCai);
            // Wood is compared with MuCaiShuLiang.
            if (needMuCai > PlayerDataModel.GetInstance().MuCaiShuLiang)
            {
                muCai.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                muCai.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            muCai.SetActive(true);
        }


        //矿石
        if (needKuangShi == 0)
        {
            kuangShi.SetActive(false);
        }
        else
        {
            kuangShi.transform.GetChild(0).GetComponent<Text>().text = PlayerDataModel.humanReadableByteCount(needKuangShi);
            // Ore is compared with KuangShiShuLiang.
            if (needKuangShi > PlayerDataModel.GetInstance().KuangShiShuLiang)
            {
                kuangShi.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                kuangShi.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }
            kuangShi.SetActive(true);
        }

        
        //饲料
        if (needSiLiao == 0)
        {
            siLiao.SetActive(false);
        }
        else
        {
            siLiao.transform.GetChild(0).GetComponent<Text>().text = PlayerDataModel.humanReadableByteCount(needSiLiao);
            // The SiLiao cost is compared with the player's ChongWuSiLiao.
            if (needSiLiao > PlayerDataModel.GetInstance().ChongWuSiLiao)
            {
                siLiao.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                siLiao.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            siLiao.SetActive(true);
        }



        
        //钻石
        if (needZuanShi == 0)
        {
            zuanShi.SetActive(false);
        }
        else
        {
            zuanShi.transform.GetChild(0).GetComponent<Text>().text = PlayerDataModel.humanReadableByteCount(needZuanShi);
            // The ZuanShi cost is compared with the player's BaoShi count.
            if (needZuanShi > PlayerDataModel.GetInstance().BaoShi)
            {
                zuanShi.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                zuanShi.transform.GetChild(0).GetComponent<Text>().color = Color.white;
            }

            zuanShi.SetActive(true);
        }
    }

    //左按钮
    public void LiftButton()
    {
        //判断左按钮是否可以点击
        if(dangQianYe==0)
        {
            // Already on the first page: the assignment leaves the index unchanged and no redraw
            // happens.
            dangQianYe = 0;
        }
        else
        {
            // Moves one page back and redraws, which also updates the arrows and the page label.
            dangQianYe--;
            SetChongWuXinXi();
        }


    }
    //右按钮
    public void RightButton()
    {
        //判断右按钮是否可以点击
        if (dangQianYe < ChongWuPool.Instens.YiZhuaChongWu[(ShuXing)dangQianShuXing].Count - 1)
        {
            // Only advances while below the last index. With 3 entries, pages 0 and 1 can advance
            // but page 2 cannot.
            dangQianYe++;
            SetChongWuXinXi();
        }
        
    }

    //携带
    public void XieDaiButton()
    {
        //按钮设置
        xieDaiButton.gameObject.SetActive(false);
        // The buttons are swapped directly instead of through GengXinXinXi, so the rest of the
        // panel is not redrawn.
        buXieDaiButton.gameObject.SetActive(true);
        //写入携带
        chongWuClass.XieDaiChongWu();

    }

    //不携带
    public void BuXieDaiButton()
    {
        //按钮设置
        xieDaiButton.gameObject.SetActive(true);
        // Mirror of XieDaiButton: the buttons are swapped back, then the entry's BuXieDai is
        // called.
        buXieDaiButton.gameObject.SetActive(false);
        //写入携带
        chongWuClass.BuXieDai();

    }

    //升级按钮
    public void LevelUp()
    {
        // The entry's LevelUp decides success. Only a true result triggers a redraw, which
        // recomputes the costs and chooses which upgrade button shows.
        if(chongWuClass.LevelUp())
        {
            GengXinXinXi();
        }
    }

    //进阶按钮
    public void JinHuaUp()
    {
        // Same pattern for evolution. A false result leaves the panel as it was.
        if (chongWuClass.JinHuaUp())
        {
            GengXinXinXi();
        }
    }


    //开启说明
    public void OpenCloseShuoMing(bool isOpen)
    {
        chongWuShuoMing.SetActive(isOpen);
    }

    //开启预览
    public void OpenCloseYuLan(bool isOpen)
    {
        if(isOpen)
        {
            // The sprite is copied only when opening, from the entry currently shown. Closing just
            // hides the preview.
            chongWuYuLanImage.sprite = chongWuClass.JingLingTu;
        }
        chongWuYuLan.SetActive(isOpen);
    }



    // Use this for initialization
    void Start()
    {
        // Uses the current dangQianShuXing, which is 0 by default, to choose which list to check.
        if(ChongWuPool.Instens.YiZhuaChongWu[(ShuXing)dangQianShuXing].Count==0)
        {
            // An empty list only hides the portrait and zoom button on this path. The placeholder
            // texts are not written here.
            chongWuImage.gameObject.SetActive(false);
            fangDaButton.gameObject.SetActive(false);
        }
        else
        {
            chongWuImage.gameObject.SetActive(true);
            // The zoom button is hidden here, but SetChongWuXinXi turns it back on through
            // GengXinXinXi because the list is non-empty.
            fangDaButton.gameObject.SetActive(false);
            SetChongWuXinXi();
        }

        
    }

    private void OnEnable()
    {
        // Runs on every enable. On first activation Unity calls OnEnable before Start, so Start
        // and the first page read the list after PaiXu has run.
        ChongWuPool.Instens.PaiXu();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
