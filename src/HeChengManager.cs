/*
 * Drives the pet synthesis screen. An icon click calls OpenHeChengUI, which stores the chosen pet
 * in chongWuClass and fills the detail panel: level, rarity, required pets, diamond and
 * evolution-stone costs, inherited stat ranges and the nonzero bonus rows. The synthesis button
 * runs HeCheng, which checks materials, costs and the carried pet, then either confirms at once or
 * opens a prompt. QueRenHeCheng spends the costs, rolls an inheritance rate and shows the success
 * panel. FangSheng releases the stored pet for a refund. Both paths that change pets then redraw
 * every icon in heChengChongWuIcons.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
public class HeChengManager : MonoBehaviour
{
    [SerializeField] private GameObject miaoShuUIGO = null;
    [SerializeField] private GameObject heChengUIGO = null;
    [SerializeField] private GameObject heChengChengGongUIGO = null;
    /// <summary>
    /// These icons are redrawn after each synthesis or release so their level and frame follow the
    /// pool's updated pets.
    /// </summary>
    [SerializeField] private GaoJiChongWuIcon[] heChengChongWuIcons = null;
    /// <summary>
    /// This is the pet currently shown. SetChongWuShuXing sets it, and every later action (cost
    /// display, synthesis, release) reads it, so those only make sense after OpenHeChengUI.
    /// </summary>
    private ChongWuClass_GaoJi chongWuClass;
    [SerializeField] private Image chongWuIconImage = null;
    [SerializeField] private Image chongWuShuXingImage = null;
    [SerializeField] private Image chongWuKuangImage = null;
    [SerializeField] private GameObject chongWuLevel = null;
    [SerializeField] private GameObject xingXing = null;
    [SerializeField] private Text chongWuNameText = null;
    [SerializeField] private Text chongWuLevelText = null;
    [SerializeField] private Text chongWuXiYouDuText = null;
    //升级属性加成
    [SerializeField] private Text chongWuHPUpText = null;
    [SerializeField] private Text chongWuDamageUpText = null;
    //战斗属性加成
    [SerializeField] private GameObject speedUp = null;
    [SerializeField] private GameObject spellSpeedUp = null;
    [SerializeField] private GameObject duoBiUp = null;
    [SerializeField] private GameObject spellDuoBiUp = null;
    [SerializeField] private GameObject baoJiUp = null;
    //boss属性加成
    [SerializeField] private GameObject bossSpeedDown = null;
    [SerializeField] private GameObject bossSpellSpeedDown = null;
    [SerializeField] private GameObject bossDuoBiDown = null;
    [SerializeField] private GameObject bossSpellDuoBiDown = null;
    [SerializeField] private GameObject bossDiaoLuoUp = null;

    /// <summary>
    /// Slots for the required pets, filled in order; slots beyond the pet's NeedChongWu count are
    /// hidden.
    /// </summary>
    [SerializeField] private GameObject[] needChongWuGO = null;
    [SerializeField] private Text needZuanShiText = null;
    [SerializeField] private Text needJinHuaShiText = null;
    [SerializeField] private Image jinHuaShiImage = null;
    /// <summary>
    /// Indexed by the integer value of the pet's ShuXing enum, so it needs one sprite per enum
    /// value in declaration order.
    /// </summary>
    [SerializeField] private Sprite[] jinHuaShiSprite = null;
    /// <summary>
    /// The last rolled inheritance rate, a fraction between jiChengMin and jiChengMax, passed to
    /// both the pool and the success panel.
    /// </summary>
    private float jiChengLv;
    /// <summary>
    /// The upper bound of the inheritance rate, used both for the displayed upper end of the stat
    /// ranges and for the random roll; 0.15 means up to 15% of the summed bonuses of the required
    /// pets.
    /// </summary>
    private const float jiChengMax = 0.15f;
    [SerializeField] private Button heChengButton = null;
    [SerializeField] private Button fangShengButton = null;
    [SerializeField] private GameObject fangShengTiShiGO = null;
    [SerializeField] private GameObject heChengTiShiGO = null;
    /// <summary>
    /// 打开宠物方式界面
    /// </summary>
    public void OpenMiaoShuUI()
    {
        miaoShuUIGO.SetActive(true);
    }
    /// <summary>
    /// 关闭宠物方式界面
    /// </summary>
    public void CloseMiaoShuUI()
    {
        miaoShuUIGO.SetActive(false);
    }
    /// <summary>
    /// 打开合成宠物界面
    /// </summary>
    /// <param name="c"></param>
    public void OpenHeChengUI(ChongWuClass_GaoJi c)
    {
        heChengUIGO.SetActive(true);
        SetChongWuShuXing(c);
    }
    /// <summary>
    /// 设置宠物属性
    /// </summary>
    /// <param name="c"></param>
    private void SetChongWuShuXing(ChongWuClass_GaoJi c)
    {
        // Stored first because JiChengDamage, JiChengHP and the later button handlers all read
        // this field.
        chongWuClass = c;
        chongWuNameText.text = chongWuClass.CWName;
        chongWuNameText.color = XuanZeGuanKa.Instens.XiYouColor(chongWuClass.XiYouDu);
        // Pets with JinJie 0 show no level, and the release button is hidden for them.
        if (chongWuClass.JinJie > 0)
        {
            chongWuLevel.SetActive(true);
            fangShengButton.gameObject.SetActive(true);
            // "Max" appears only when JinHua is the last index of ChongWuName and Level equals
            // LevelMax; with three names, for example, JinHua must be 2.
            if (chongWuClass.JinHua == chongWuClass.ChongWuName.Length - 1 && chongWuClass.Level == chongWuClass.LevelMax)
            {
                chongWuLevelText.text = "Max";
            }
            else
            {
                chongWuLevelText.text = "Lv:" + chongWuClass.Level;
            }
        }
        else
        {
            chongWuLevel.SetActive(false);
            fangShengButton.gameObject.SetActive(false);
        }
        chongWuShuXingImage.sprite = chongWuClass.ShuXingSprite;
        chongWuIconImage.sprite = chongWuClass.TouXiang;
        // JinJie 10 counts as full rank: the star shows here, and the synthesis button is hidden
        // further down.
        xingXing.SetActive(chongWuClass.JinJie == 10);
        chongWuXiYouDuText.text = chongWuClass.XiYouDu_String;
        Color xiYouColor = XuanZeGuanKa.Instens.XiYouColor(chongWuClass.XiYouDu);
        chongWuKuangImage.color = xiYouColor;
        chongWuXiYouDuText.color = xiYouColor;
        // The loop walks the fixed slots, not the required list, so a pet needing more pets than
        // there are slots shows only the first ones.
        for (int i = 0; i < needChongWuGO.Length; i++)
        {
            if (chongWuClass.NeedChongWu.Length > i)
            {
                needChongWuGO[i].SetActive(true);
                needChongWuGO[i].GetComponent<ChongWuIcon>().SetNeedChongWu(chongWuClass.NeedChongWu[i]);
            }
            else
            {
                needChongWuGO[i].SetActive(false);
            }
        }
        needZuanShiText.text = chongWuClass.HeChengNeedZuanShi.ToString();
        // The cost text turns red when the BaoShi balance is below the price; this is only a
        // display hint, and HeCheng checks the balance again.
        if (PlayerDataModel.GetInstance().BaoShi >= chongWuClass.HeChengNeedZuanShi)
        {
            needZuanShiText.color = Color.white;
        }
        else
        {
            needZuanShiText.color = Color.red;
        }
        //进化石
        jinHuaShiImage.sprite = jinHuaShiSprite[(int)chongWuClass.ShuXing];
        needJinHuaShiText.text = chongWuClass.HeChengNeedJinHuaShi.ToString();
        // The same check for stones, with the balance looked up for this pet's ShuXing.
        if (PlayerDataModel.GetInstance().JinHuaShi(chongWuClass.ShuXing) >= chongWuClass.HeChengNeedJinHuaShi)
        {
            needJinHuaShiText.color = Color.white;
        }
        else
        {
            needJinHuaShiText.color = Color.red;
        }

        // Pets at JinJie 10 or above get no synthesis button.
        heChengButton.gameObject.SetActive(chongWuClass.JinJie < 10);
        // The minimum inheritance rate comes from ShengMingShuDate, while the maximum is the
        // constant.
        float jiChengMin = ShengMingShuDate.GetIntance().JiChengLv;
        // Shown as "base + low ~ high". For example, base 500, required pets whose DamageUp sums
        // to 3000, and a minimum of 0.05 give 500 + 150 ~ 450, each then formatted by
        // humanReadableByteCount.
        chongWuDamageUpText.text = "英雄攻击提升：" +
            PlayerDataModel.humanReadableByteCount(chongWuClass.DamageUpJiChu) + " + " +
            PlayerDataModel.humanReadableByteCount((long)(JiChengDamage() * jiChengMin)) + " ~ " +
            PlayerDataModel.humanReadableByteCount((long)(JiChengDamage() * jiChengMax));
        // The same range for HP using JiChengHP; the casts to long drop the fractional part of
        // each product.
        chongWuHPUpText.text = "英雄血量提升：" +
            PlayerDataModel.humanReadableByteCount(chongWuClass.HPUpJiChu) + " + " +
            PlayerDataModel.humanReadableByteCount((long)(JiChengHP() * jiChengMin)) + " ~ " +
            PlayerDataModel.humanReadableByteCount((long)(JiChengHP() * jiChengMax));
        //普攻
        if (chongWuClass.SpeedUp > 0 || (chongWuClass.SpeedUp < 0 &&
            chongWuClass.SpeedUp < 1))
        {
            speedUp.SetActive(true);
            // Negative values print their size by cutting the first character, the minus sign, off
            // the percent string: -0.1 becomes "-10" and then "10", shown in red.
            if (chongWuClass.SpeedUp < 0)
            {
                speedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻冷却 + " + (chongWuClass.SpeedUp * 100).ToString().
                    Substring(1) + "%";
                speedUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                speedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻冷却 - " + (chongWuClass.SpeedUp * 100).ToString() + "%";
                speedUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            speedUp.SetActive(false);
        }
        //技能
        if (chongWuClass.SpellSpeedUp > 0 || (chongWuClass.SpellSpeedUp < 0 && chongWuClass.SpellSpeedUp < 1))
        {
            spellSpeedUp.SetActive(true);
            if (chongWuClass.SpellSpeedUp < 0)
            {
                spellSpeedUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能冷却 + " +
                (chongWuClass.SpellSpeedUp * 100).ToString().Substring(1) + "%";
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
        //普躲几率
        if (chongWuClass.DuoBiUp > 0 || (chongWuClass.DuoBiUp < 0 &&
            chongWuClass.DuoBiUp < 1))
        {
            duoBiUp.SetActive(true);
            if (chongWuClass.DuoBiUp < 0)
            {
                duoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻躲避 - " + (chongWuClass.DuoBiUp * 100).ToString().
                    Substring(1) + "%";
                duoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                duoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄普攻躲避 + " + (chongWuClass.DuoBiUp * 100) + "%";
                duoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            duoBiUp.SetActive(false);
        }
        //技能躲避
        if (chongWuClass.SpellDuoBiUp > 0 || (chongWuClass.SpellDuoBiUp < 0 &&
            chongWuClass.SpellDuoBiUp < 1))
        {
            spellDuoBiUp.SetActive(true);
            if (chongWuClass.SpellDuoBiUp < 0)
            {
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能躲避 - " + (chongWuClass.SpellDuoBiUp * 100).ToString().
                    Substring(1) + "%";
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄技能躲避 + " + (chongWuClass.SpellDuoBiUp * 100) + "%";
                spellDuoBiUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            spellDuoBiUp.SetActive(false);
        }
        //英雄暴击几率
        if (chongWuClass.BaoJiUp > 0 || (chongWuClass.BaoJiUp < 0 &&
            chongWuClass.BaoJiUp < 1))
        {
            baoJiUp.SetActive(true);
            if (chongWuClass.BaoJiUp < 0)
            {
                baoJiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄暴击几率 - " + (chongWuClass.BaoJiUp * 100).ToString().
                    Substring(1) + "%";
                baoJiUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                baoJiUp.transform.GetChild(0).GetComponent<Text>().text = "英雄暴击几率 + " + (chongWuClass.BaoJiUp * 100) + "%";
                baoJiUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            baoJiUp.SetActive(false);
        }
        //boss普攻
        if (chongWuClass.BossSpeedDown > 0 || chongWuClass.BossSpeedDown < 0)
        {
            bossSpeedDown.SetActive(true);
            if (chongWuClass.BossSpeedDown < 0)
            {
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻冷却 - " + (chongWuClass.BossSpeedDown * 100).ToString().
                    Substring(1) + "%";
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻冷却 + " + (chongWuClass.BossSpeedDown * 100) + "%";
                bossSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossSpeedDown.SetActive(false);
        }
        //boss技能
        if (chongWuClass.BossSpellSpeedDown > 0 || chongWuClass.BossSpellSpeedDown < 0)
        {
            bossSpellSpeedDown.SetActive(true);
            if (chongWuClass.BossSpellSpeedDown < 0)
            {
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能冷却 - " + (chongWuClass.BossSpellSpeedDown * 100).ToString().
                    Substring(1) + "%";
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能冷却 + " + (chongWuClass.BossSpellSpeedDown * 100) + "%";
                bossSpellSpeedDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossSpellSpeedDown.SetActive(false);
        }
        //boss普攻躲避
        if (chongWuClass.BossDuoBiDown > 0 || chongWuClass.BossDuoBiDown < 0)
        {
            bossDuoBiDown.SetActive(true);
            if (chongWuClass.BossDuoBiDown < 0)
            {
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻躲避 + " + (chongWuClass.BossDuoBiDown * 100).ToString().
                    Substring(1) + "%";
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王普攻躲避 - " + (chongWuClass.BossDuoBiDown * 100) + "%";
                bossDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossDuoBiDown.SetActive(false);
        }
        //boss技能躲避
        if (chongWuClass.BossSpellDuoBiDown > 0 || chongWuClass.BossSpellDuoBiDown < 0)
        {
            bossSpellDuoBiDown.SetActive(true);
            if (chongWuClass.BossSpellDuoBiDown < 0)
            {
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能躲避 + " + (chongWuClass.BossSpellDuoBiDown * 100).ToString().Substring(1) + "%";
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().text = "魔王技能躲避 - " + (chongWuClass.BossSpellDuoBiDown * 100) + "%";
                bossSpellDuoBiDown.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossSpellDuoBiDown.SetActive(false);
        }
        //掉落几率
        if (chongWuClass.BossDiaoLuoUp > 0 || chongWuClass.BossDiaoLuoUp < 0)
        {
            bossDiaoLuoUp.SetActive(true);
            if (chongWuClass.BossDiaoLuoUp < 0)
            {
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().text = "魔王掉落几率 - " + (chongWuClass.BossDiaoLuoUp * 100).ToString().Substring(1) + "%";
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().color = Color.red;
            }
            else
            {
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().text = "魔王掉落几率 + " + (chongWuClass.BossDiaoLuoUp * 100) + "%";
                bossDiaoLuoUp.transform.GetChild(0).GetComponent<Text>().color = Color.green;
            }
        }
        else
        {
            bossDiaoLuoUp.SetActive(false);
        }
    }
    /// <summary>
    /// 伤害加成
    /// </summary>
    /// <returns></returns>
    private long JiChengDamage()
    {
        // Sums DamageUp over every required pet into a long; an empty list gives 0, so the
        // inherited range shows zero.
        long dUp = 0;
        for (int i = 0; i < chongWuClass.NeedChongWu.Length; i++)
        {
            dUp += chongWuClass.NeedChongWu[i].DamageUp;
        }
        return dUp;
    }
    /// <summary>
    /// 血量加成
    /// </summary>
    /// <returns></returns>
    private long JiChengHP()
    {
        // The same sum for HPUp, used for the HP range.
        long hUp = 0;
        for (int i = 0; i < chongWuClass.NeedChongWu.Length; i++)
        {
            hUp += chongWuClass.NeedChongWu[i].HPUp;
        }
        return hUp;
    }
    /// <summary>
    /// 关闭合成界面
    /// </summary>
    public void CloseHeChengUI()
    {
        heChengUIGO.SetActive(false);
    }
    /// <summary>
    /// 判断宠物是否可以合成
    /// </summary>
    /// <returns></returns>
    private bool ChongWuIsOK()
    {
        // Counts the required pets whose IsBeiHeCheng returns true; synthesis is allowed only when
        // every one passes, and an empty list passes.
        int keHeChengShu = 0;
        for (int i = 0; i < chongWuClass.NeedChongWu.Length; i++)
        {
            if (chongWuClass.NeedChongWu[i].IsBeiHeCheng())
            {
                keHeChengShu++;
            }
        }
        if (keHeChengShu == chongWuClass.NeedChongWu.Length) { return true; }
        return false;
    }
    private void Start()
    {
        // HeCheng is private, so this listener is its only caller here.
        heChengButton.onClick.AddListener(HeCheng);
    }
    /// <summary>
    /// 执行当前界面合成
    /// </summary>
    private void HeCheng()
    {
        // The checks run in order: required pets ready, then diamonds and stones, then the carried
        // pet. Each failure shows its own tip and stops.
        if (ChongWuIsOK())
        {
            if (chongWuClass.HeChengNeedZuanShi <= PlayerDataModel.GetInstance().BaoShi &&
                chongWuClass.HeChengNeedJinHuaShi <= PlayerDataModel.GetInstance().JinHuaShi(chongWuClass.ShuXing))
            {
                // Counts the required pets that match the pool's currently carried pet; any match
                // blocks synthesis with a tip.
                int xieDaiShu = 0;
                for (int i = 0; i < chongWuClass.NeedChongWu.Length; i++)
                {
                    if (ChongWuPool.Instens.XieDaiChongWu == chongWuClass.NeedChongWu[i])
                    {
                        xieDaiShu++;
                    }
                }
                if (xieDaiShu > 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("请取消携带被合成的宠物！", 0);
                    return;
                }
                // When every required pet is at full rank, synthesis is confirmed at once;
                // otherwise heChengTiShiGO opens instead.
                if (IsJinJieMax()) 
                {
                    QueRenHeCheng();
                }
                else
                {
                    OpenHeChengTiShi();
                }
                
            }
            else
            {
                XuanZeGuanKa.Instens.SetTiShi_01("钻石或进化石不足！！", 0);
            }
        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("需要的宠物进化和等级未满！！", 0);
        }
    }
    /// <summary>
    /// 是不是都是满阶
    /// </summary>
    private bool IsJinJieMax()
    {
        // Counts the required pets with JinJie below 10; it returns true only when there are none,
        // so an empty list also counts as full.
        int weiManJieShu = 0;
        for(int i=0;i< chongWuClass.NeedChongWu.Length; i++)
        {
            if(chongWuClass.NeedChongWu[i].JinJie < 10)
            {
                weiManJieShu++;
            }
        }
        if (weiManJieShu == 0) return true;
        return false;
    }
    /// <summary>
    /// 确认合成
    /// </summary>
    public void QueRenHeCheng()
    {
        // The prompt is closed first because this method is also reached straight from HeCheng
        // when the prompt was never opened, and deactivating an inactive object leaves it
        // inactive.
        CloseHeChengTiShi();
        // Balances are checked in HeCheng, not here.
        PlayerDataModel.GetInstance().RemoveZuanShi(chongWuClass.HeChengNeedZuanShi);
        PlayerDataModel.GetInstance().RemoveJinHuaShi(chongWuClass.ShuXing, chongWuClass.HeChengNeedJinHuaShi);
        XuanZeGuanKa.Instens.SetTiShi("合成成功！！", 0);
        //这里继承率应该根据剩余宠物的生命数来决定
        float jiChengMin = ShengMingShuDate.GetIntance().JiChengLv;
        // Unity's float Random.Range includes both ends, so with a minimum of 0.05 the rate lies
        // between 0.05 and 0.15. A roll of 0.1234, for example, shows as 12.34% on the success
        // panel.
        this.jiChengLv = Random.Range(jiChengMin, jiChengMax);
        // The pool is updated before the icon loop below, so the redraw reads the changed pets.
        ChongWuPool.Instens.HeChengChengGong(chongWuClass, this.jiChengLv);
        ChongWuPool.Instens.AddHeChengCiShu();
        heChengUIGO.SetActive(false);
        // The success panel is activated before HeChengChengGong so that its Animator is active
        // when the start trigger is set.
        heChengChengGongUIGO.SetActive(true);
        heChengChengGongUIGO.GetComponent<HeChengChengGongUI>().HeChengChengGong(chongWuClass, this.jiChengLv);
        for (int i = 0; i < heChengChongWuIcons.Length; i++)
        {
            heChengChongWuIcons[i].GetXinXi();
        }
    }

    /// <summary>
    /// 打开放生提示界面
    /// </summary>
    public void FangShengTiShi()
    {
        fangShengTiShiGO.SetActive(true);
    }
    /// <summary>
    /// 关闭放生提示界面
    /// </summary>
    public void CloseFangShengTiShi()
    {
        fangShengTiShiGO.SetActive(false);
    }
    /// <summary>
    /// 放生宠物
    /// </summary>
    public void FangSheng()
    {
        // The refund scales with rank: a cost of 100 diamonds and 20 stones at JinJie 3 returns
        // 300 and 60.
        int fanHuanZuanShi = chongWuClass.HeChengNeedZuanShi * (chongWuClass.JinJie);
        int fanHuanJinHuaShi = chongWuClass.HeChengNeedJinHuaShi * (chongWuClass.JinJie);
        // The refund amounts and the attribute are read before chongWuClass.FangSheng runs, so
        // they use the pet's values from before the release.
        ShuXing shuXing = chongWuClass.ShuXing;
        chongWuClass.FangSheng();
        fangShengTiShiGO.SetActive(false);
        CloseHeChengUI();
        // Icons are redrawn after the release so they show the pet's new state.
        for (int i = 0; i < heChengChongWuIcons.Length; i++)
        {
            heChengChongWuIcons[i].GetXinXi();
        }
        // Currencies are added only after the pet is released and the panel is closed.
        PlayerDataModel.GetInstance().AddZuanShi(fanHuanZuanShi);
        PlayerDataModel.GetInstance().AddJinHuaShi(shuXing, fanHuanJinHuaShi);
        XuanZeGuanKa.Instens.SetTiShi("放生成功，返回" + fanHuanZuanShi.ToString() + "钻石，" + fanHuanJinHuaShi.ToString() + chongWuClass.ShuXing_String + "之石", 0.2f);
    }
    /// <summary>
    /// 打开合成提示界面
    /// </summary>
    public void OpenHeChengTiShi()
    {
        heChengTiShiGO.SetActive(true);
    }
    /// <summary>
    /// 关闭合成提示界面
    /// </summary>
    public void CloseHeChengTiShi()
    {
        heChengTiShiGO.SetActive(false);
    }
}
