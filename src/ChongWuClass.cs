/*
 * Holds one pet's Inspector base values and its saved progress: level, jinJie (0 to 10), jinHua
 * (an index into the name array) and the carried flag xieDai. Load reads each value from ES2 under
 * a key that JiaMi.Encrypt_New builds from the player's key, the pet's first name and a suffix. It
 * moves values found under the older plain key to the new key, then registers the pet in
 * ChongWuPool's owned, catchable and carried lists. The getters scale the base values by level,
 * jinJie and jinHua, so Load must run before they are read. The upgrade methods check conditions,
 * spend player resources, save and then call GetZhanDouLi.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ChongWuClass : MonoBehaviour
{
    /// <summary>
    /// Element 0 is part of every save key, so changing it orphans existing saves; jinHua selects
    /// the current name.
    /// </summary>
    [SerializeField]
    protected string[] chongWuname;
    [SerializeField]
    protected string chongWuHuaShi;
    [SerializeField]
    protected bool isKeZhuaBool;
    [SerializeField]
    protected bool isHeChengBool;
    [SerializeField]
    protected XiYouDu xiYouDu;
    /// <summary>
    /// Each key is rebuilt from the current PlayerKey right before it is used, not once at startup.
    /// </summary>
    protected string chongWuKey_Level_New;
    protected string chongWuKey_JinJie_New;
    protected string chongWuKey_JinHua_New;
    protected string chongWuKey_XieDai_New;
    /// <summary>
    /// Second argument to JiaMi.Encrypt_New for every key this class builds.
    /// </summary>
    private const string chongWuIV = "CWMIMA@9";
    protected int level;
    /// <summary>
    /// LevelMax is levelMax * (jinHua + 1); for example, 20 with jinHua 2 gives a cap of 60.
    /// </summary>
    [SerializeField]
    private int levelMax;
    /// <summary>
    /// NeedEXP grows with the square of the level: 10 at level 3 gives 90. NeedMuCai and
    /// NeedKuangShi grow linearly with level.
    /// </summary>
    [SerializeField]
    protected long needEXP;
    [SerializeField]
    protected long needMuCai;
    [SerializeField]
    protected long needKuangShi;
    /// <summary>
    /// Both this and needZuanShi are multiplied by jinHua + 1, so they are the costs of the next
    /// JinHuaUp.
    /// </summary>
    [SerializeField]
    protected int needSiLiao;
    [SerializeField]
    protected int needZuanShi;
    /// <summary>
    /// 0 means the pet is not owned: Load adds it to the owned list only above 0. JinJieUp stops
    /// increasing it at 10.
    /// </summary>
    protected int jinJie;
    /// <summary>
    /// Also the multiplier base jinHua + 1 for most bonuses and the suffix of the sprite paths;
    /// JinHuaUp keeps it below chongWuname.Length.
    /// </summary>
    protected int jinHua;
    /// <summary>
    /// 1 means carried and 0 means not carried; Load adds the pet to the carried list only when
    /// this is 1.
    /// </summary>
    protected int xieDai;
    [SerializeField]
    protected int hp;
    [SerializeField]
    protected ShuXing shuXing;
    [SerializeField]
    protected Sprite shuXingSprite;
    /// <summary>
    /// DamageUp is damegeUp * level * jinJie * (jinHua + 1), for example 5 * 10 * 3 * 2 = 300. It
    /// is 0 while jinJie is 0. HPUp follows the same formula with hPUp.
    /// </summary>
    [SerializeField]
    protected long damegeUp;
    [SerializeField]
    protected long hPUp;
    /// <summary>
    /// This and the float bonuses below scale only with jinHua + 1, not with level or jinJie.
    /// </summary>
    [SerializeField]
    protected float speedUp;
    [SerializeField]
    protected float spellSpeedUp;
    [SerializeField]
    protected float duoBiUp;
    [SerializeField]
    protected float spellDuoBiUp;
    [SerializeField]
    protected float baoJiUp;
    [SerializeField]
    protected float bossSpeedDown;
    [SerializeField]
    protected float bossSpellSpeedDown;
    [SerializeField]
    protected float bossDuoBiDown;
    [SerializeField]
    protected float bossSpellDuoBiDown;
    internal int xYD;
    [SerializeField]
    protected float bossDiaoLuoUp;

    /// <summary>
    /// 宠物别名
    /// </summary>
    public string[] ChongWuName { get { return chongWuname; } }

    /// <summary>
    /// 目前宠物名字
    /// </summary>
    public string CWName { get { return chongWuname[jinHua]; } }

    /// <summary>
    /// 宠物简介
    /// </summary>
    public string ChongWuHuaShi { get { return chongWuHuaShi; } }

    /// <summary>
    /// 是否可抓
    /// </summary>
    public bool IsKeZhuaBool { get { return isKeZhuaBool; } }

    /// <summary>
    /// 是否能合成
    /// </summary>
    public bool IsHeChengBool { get { return isHeChengBool; } }

    /// <summary>
    /// 稀有度
    /// </summary>
    public XiYouDu XiYouDu { get { return xiYouDu; } }

    /// <summary>
    /// 稀有度的字符串
    /// </summary>
    public string XiYouDu_String { get { return XiYouDuString(); } }

    /// <summary>
    /// 稀有度
    /// </summary>
    /// <returns></returns>
    protected string XiYouDuString()
    {
        // Any value not matched falls back to 普通, the same text as PuTong.
        switch (xiYouDu)
        {
            case XiYouDu.PuTong:
                return "普通";
            case XiYouDu.XiYou:
                return "稀有";
            case XiYouDu.ShiShi:
                return "史诗";
            case XiYouDu.ChuanShuo:
                return "传说";
        }
        return "普通";
    }

    /// <summary>
    /// 目前宠物当前等级
    /// </summary>
    public int Level { get { return level; } }

    /// <summary>
    /// 升级宠物需要的最高等级
    /// </summary>
    public int LevelMax { get { return levelMax * (jinHua + 1); } }

    /// <summary>
    /// 升级宠物需要的经验
    /// </summary>
    public long NeedEXP { get { return needEXP * level * level; } }

    /// <summary>
    /// 升级宠物需要的木材
    /// </summary>
    public long NeedMuCai { get { return needMuCai * level; } }

    /// <summary>
    /// 升级宠物需要的矿石
    /// </summary>
    public long NeedKuangShi { get { return needKuangShi * level; } }

    /// <summary>
    /// 升级宠物需要的饲料
    /// </summary>
    public int NeedSiLiao { get { return needSiLiao * (jinHua + 1); } }

    /// <summary>
    /// 升级宠物需要的钻石
    /// </summary>
    public int NeedZuanShi { get { return needZuanShi * (jinHua + 1); } }

    /// <summary>
    /// 宠物当前阶数
    /// </summary>
    public int JinJie { get { return jinJie; } }

    /// <summary>
    /// 宠物当前花式
    /// </summary>
    public int JinHua { get { return jinHua; } }

    /// <summary>
    /// 宠物当前是否携带
    /// </summary>
    public int XieDai { get { return xieDai; } }

    /// <summary>
    /// 是否能被合成
    /// </summary>
    /// <returns></returns>
    public bool IsBeiHeCheng()
    {
        // True only at the last name index and exactly at the cap. With 3 names and levelMax 20,
        // that means jinHua 2 and level 60.
        if (jinHua == ChongWuName.Length - 1 && level == LevelMax) return true;
        else return false;
    }

    /// <summary>
    /// 携带宠物
    /// </summary>
    public void XieDaiChongWu()
    {
        // Saves the flag before adding to the pool, so a reload also restores the carried state.
        chongWuKey_XieDai_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_XieDaiKey", chongWuIV);
        xieDai = 1;
        ES2.Save<int>(xieDai, chongWuKey_XieDai_New);
        ChongWuPool.Instens.AddXieDaiChongWu(this);
    }

    /// <summary>
    /// 取消携带宠物
    /// </summary>
    public void QuXiaoXieDai()
    {
        // Only saves the flag and leaves the pool's carried list unchanged; BuXieDai also updates
        // the pool.
        chongWuKey_XieDai_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_XieDaiKey", chongWuIV);
        xieDai = 0;
        ES2.Save<int>(xieDai, chongWuKey_XieDai_New);
    }

    /// <summary>
    /// 不再携带宠物
    /// </summary>
    public void BuXieDai()
    {
        QuXiaoXieDai();
        // The pool call takes no argument, so it clears whatever the pool holds as the carried
        // pet.
        ChongWuPool.Instens.QuXiaoXieDaiChongWu();
    }

    /// <summary>
    /// 宠物的精灵图
    /// </summary>
    public Sprite JingLingTu
    {
        // Substring(8) drops the first eight characters of the GameObject name and throws if the
        // name is shorter than that. For example, "ChongWu_Fox" with jinHua 1 loads
        // "ChongWuSprites/Fox_01". The sprite is loaded again on every read.
        get { return Resources.Load<Sprite>("ChongWuSprites/" + gameObject.name.Substring(8) + "_" + jinHua.ToString("00")); }
    }

    /// <summary>
    /// 宠物的头像
    /// </summary>
    public Sprite TouXiang
    {
        // Same path as JingLingTu but with a TX_ prefix on the file name.
        get { return Resources.Load<Sprite>("ChongWuSprites/TX_" + gameObject.name.Substring(8) + "_" + jinHua.ToString("00")); }
    }

    /// <summary>
    /// 宠物生命值
    /// </summary>
    public int Hp { get { return hp; } }

    /// <summary>
    /// 宠物属性
    /// </summary>
    public ShuXing ShuXing { get { return shuXing; } }

    /// <summary>
    /// 宠物属性的字符串
    /// </summary>
    public string ShuXing_String { get { return ShuXingString(); } }

    /// <summary>
    /// 宠物属性的Sprite精灵图标
    /// </summary>
    public Sprite ShuXingSprite { get { return shuXingSprite; } }

    /// <summary>
    /// 宠物属性
    /// </summary>
    /// <returns></returns>
    protected string ShuXingString()
    {
        // Any value not matched falls back to 无.
        switch (shuXing)
        {
            case ShuXing.Wu:
                return "无";
            case ShuXing.Feng:
                return "风";
            case ShuXing.Huo:
                return "火";
            case ShuXing.Shui:
                return "水";
            case ShuXing.Di:
                return "地";
            case ShuXing.Guang:
                return "光";
            case ShuXing.An:
                return "暗";
        }
        return "无";
    }

    /// <summary>
    /// 宠物攻击力
    /// </summary>
    public virtual long DamageUp { get { return damegeUp * level * jinJie * (jinHua + 1); } }

    /// <summary>
    /// 宠物攻击力
    /// </summary>
    public long DamageUpJiChu { get { return damegeUp; } }

    /// <summary>
    /// 宠物生命值
    /// </summary>
    public virtual long HPUp { get { return hPUp * level * jinJie * (jinHua + 1); } }

    /// <summary>
    /// 宠物生命值
    /// </summary>
    public long HPUpJiChu { get { return hPUp; } }

    /// <summary>
    /// 宠物移速
    /// </summary>
    public float SpeedUp { get { return speedUp * (jinHua + 1); } }

    /// <summary>
    /// 宠物攻速
    /// </summary>
    public float SpellSpeedUp { get { return spellSpeedUp * (jinHua + 1); } }

    /// <summary>
    /// 宠物闪避值
    /// </summary>
    public float DuoBiUp { get { return duoBiUp * (jinHua + 1); } }

    /// <summary>
    /// 宠物法术闪避
    /// </summary>
    public float SpellDuoBiUp { get { return spellDuoBiUp * (jinHua + 1); } }

    /// <summary>
    /// 宠物暴击
    /// </summary>
    public float BaoJiUp { get { return baoJiUp * (jinHua + 1); } }

    /// <summary>
    /// BOSS移速下降
    /// </summary>
    public float BossSpeedDown { get { return bossSpeedDown * (jinHua + 1); } }

    /// <summary>
    /// BOSS施法速度下降
    /// </summary>
    public float BossSpellSpeedDown { get { return bossSpellSpeedDown * (jinHua + 1); } }

    /// <summary>
    /// BOSS闪避下降
    /// </summary>
    public float BossDuoBiDown { get { return bossDuoBiDown * (jinHua + 1); } }

    /// <summary>
    /// BOSS法术闪避下降
    /// </summary>
    public float BossSpellDuoBiDown { get { return bossSpellDuoBiDown * (jinHua + 1); } }

    /// <summary>
    /// BOSS掉落上升
    /// </summary>
    public float BossDiaoLuoUp { get { return bossDiaoLuoUp * (jinHua + 1); } }

    /// <summary>
    /// 宠物等级提升
    /// </summary>
    /// <returns></returns>
    public bool LevelUp()
    {
        // The cap is part of the same test, so a pet at LevelMax gets the same 资源不足 tip as one
        // short of resources.
        if (level < LevelMax && PlayerDataModel.GetInstance().EXP >= NeedEXP && PlayerDataModel.GetInstance().MuCaiShuLiang >= NeedMuCai && PlayerDataModel.GetInstance().KuangShiShuLiang >= NeedKuangShi)
        {
            chongWuKey_Level_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_LevelKey", chongWuIV);
            // Costs are removed before level++ so they match the amounts just checked; after the
            // increment, NeedEXP and the other costs would read higher.
            PlayerDataModel.GetInstance().RemoveJingYan(NeedEXP);
            PlayerDataModel.GetInstance().RemoveMuCai(NeedMuCai);
            PlayerDataModel.GetInstance().RemoveKuangShi(NeedKuangShi);
            level++;
            ES2.Save<int>(level, chongWuKey_Level_New);
            XuanZeGuanKa.Instens.SetTiShi("宠物等级提升", 0);
            PlayerDataModel.GetInstance().GetZhanDouLi();
            return true;
        }
        XuanZeGuanKa.Instens.SetTiShi_01("资源不足！", 0);
        return false;
    }

    /// <summary>
    /// 宠物进阶提升
    /// </summary>
    public void JinJieUp()
    {
        // The method increases jinJie only while it is below 10, so this method alone never takes
        // it past 10.
        if (jinJie < 10)
        {
            chongWuKey_JinJie_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_JinJieKey", chongWuIV);
            jinJie++;
            ES2.Save<int>(jinJie, chongWuKey_JinJie_New);
            PlayerDataModel.GetInstance().GetZhanDouLi();
            if (jinJie > 1)
            {
                // Invoke finds JinJieTiShi by its name string, so renaming that method silently
                // stops the tip. No tip is scheduled when jinJie has just become 1.
                Invoke("JinJieTiShi", 2);
            }
            if (jinJie == 10)
            {
                // At 10 the pet leaves the catchable list, which matches Load's jinJie < 10
                // condition for joining it.
                YiChuKeZhuaChongWu();
            }
        }
        // Reached only when the loaded jinJie was already above 10, because the block above stops
        // at 10.
        if (jinJie > 10)
        {
            SceneManager.LoadScene("Level_ZuoBi");
        }
    }
    private void JinJieTiShi()
    {
        // The scene is checked when the delayed call fires, two seconds later, not when it was
        // scheduled.
        if (SceneManager.GetActiveScene().name == "Level_GuanKa")
        {
            XuanZeGuanKa.Instens.SetTiShi("宠物巢穴中已存在该宠物,该宠物进阶提升+1", 0.3f);
        }
    }

    /// <summary>
    /// 宠物花式提升
    /// </summary>
    public bool JinHuaUp()
    {
        // The Length - 1 cap keeps CWName and the sprite paths within chongWuname.
        if (jinHua < ChongWuName.Length - 1 && PlayerDataModel.GetInstance().ChongWuSiLiao >= NeedSiLiao && PlayerDataModel.GetInstance().BaoShi >= NeedZuanShi)
        {
            chongWuKey_JinHua_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_JinHuaKey", chongWuIV);
            // Costs are spent before jinHua++ for the same reason as in LevelUp: NeedSiLiao and
            // NeedZuanShi rise with jinHua.
            PlayerDataModel.GetInstance().RemoveSiLiao(NeedSiLiao);
            PlayerDataModel.GetInstance().RemoveZuanShi(NeedZuanShi);
            jinHua++;
            ES2.Save<int>(jinHua, chongWuKey_JinHua_New);
            XuanZeGuanKa.Instens.SetTiShi("宠物进化成功", 0);
            PlayerDataModel.GetInstance().GetZhanDouLi();
            return true;
        }
        XuanZeGuanKa.Instens.SetTiShi_01("资源不足！", 0);
        return false;
    }

    /// <summary>
    /// Virtual so ChongWuClass_GaoJi can load its extra boosts after these values.
    /// </summary>
    public virtual void Load()
    {
        //Level
        chongWuKey_Level_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_LevelKey", chongWuIV);
        // Each of the four values is looked up the same way: the encrypted key first, then the
        // legacy plain key (copied to the encrypted key and deleted), otherwise a default.
        if (ES2.Exists(chongWuKey_Level_New)) level = ES2.Load<int>(chongWuKey_Level_New);
        else
        {
            if (ES2.Exists(chongWuname[0] + "_LevelKey"))
            {
                level = ES2.Load<int>(chongWuname[0] + "_LevelKey");
                ES2.Save<int>(level, chongWuKey_Level_New);
                ES2.Delete(chongWuname[0] + "_LevelKey");
            }
            else level = 1; //如果存档是空的话，就重置为Lv.1
        }

        //Jin Jie
        chongWuKey_JinJie_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_JinJieKey", chongWuIV);
        if (ES2.Exists(chongWuKey_JinJie_New)) jinJie = ES2.Load<int>(chongWuKey_JinJie_New);
        else
        {
            if (ES2.Exists(chongWuname[0] + "_JinJieKey"))
            {
                jinJie = ES2.Load<int>(chongWuname[0] + "_JinJieKey");
                ES2.Save<int>(jinJie, chongWuKey_JinJie_New);
                ES2.Delete(chongWuname[0] + "_JinJieKey");
            }
            else jinJie = 0; //如果存档是空的话，就重置为未进阶
        }

        //Jin Hua
        chongWuKey_JinHua_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_JinHuaKey", chongWuIV);
        if (ES2.Exists(chongWuKey_JinHua_New)) jinHua = ES2.Load<int>(chongWuKey_JinHua_New);
        else
        {
            if (ES2.Exists(chongWuname[0] + "_JinHuaKey"))
            {
                jinHua = ES2.Load<int>(chongWuname[0] + "_JinHuaKey");
                ES2.Save<int>(jinHua, chongWuKey_JinHua_New);
                ES2.Delete(chongWuname[0] + "_JinHuaKey");
            }
            else jinHua = 0; //如果存档是空的话，就重置为Lv.0
        }

        // After the four values are read, the pet joins the owned list if jinJie > 0, the
        // catchable list if jinJie < 10 and isKeZhuaBool, and the carried list if xieDai is 1.
        chongWuKey_XieDai_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_XieDaiKey", chongWuIV);
        if (ES2.Exists(chongWuKey_XieDai_New)) xieDai = ES2.Load<int>(chongWuKey_XieDai_New);
        else
        {
            if (ES2.Exists(chongWuname[0] + "_XieDaiKey"))
            {
                xieDai = ES2.Load<int>(chongWuname[0] + "_XieDaiKey");
                ES2.Save<int>(xieDai, chongWuKey_XieDai_New);
                ES2.Delete(chongWuname[0] + "_XieDaiKey");
            }
            else xieDai = 0; //如果存档是空的话，就重置为未携带
        }

        //判断是否能加入已有宠物列表
        if (jinJie > 0) ChongWuPool.Instens.AddYiYouChongWu(this);

        //判断是否能加入可抓宠物列表
        if (jinJie < 10 && isKeZhuaBool) ChongWuPool.Instens.AddKeZhuaChongWu(this);

        //判断是否能加入携带宠物列表
        if (xieDai == 1) ChongWuPool.Instens.AddXieDaiChongWu(this);
    }

    /// <summary>
    /// 删除存档
    /// </summary>
    public void DeleteSave()
    {
        // Fields are reset before the keys and saves, so every saved value is the start value.
        level = 1;
        jinJie = 0;
        jinHua = 0;
        xieDai = 0;
        chongWuKey_Level_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_LevelKey", chongWuIV);
        chongWuKey_JinHua_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_JinHuaKey", chongWuIV);
        chongWuKey_JinJie_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_JinJieKey", chongWuIV);
        chongWuKey_XieDai_New = JiaMi.Encrypt_New((string)PlayerData.GetInstance().PlayerKey + chongWuname[0] + "_XieDaiKey", chongWuIV);
        
        // jinJie is already 0 here, so this reduces to isKeZhuaBool. A following Load adds the pet
        // back to the catchable list.
        if (isKeZhuaBool && jinJie < 10) ChongWuPool.Instens.RemoveKeZhuaChongWu(this);

        ES2.Save<int>(level, chongWuKey_Level_New);
        ES2.Save<int>(jinJie, chongWuKey_JinJie_New);
        ES2.Save<int>(jinHua, chongWuKey_JinHua_New);
        ES2.Save<int>(xieDai, chongWuKey_XieDai_New);
    }

    private void YiChuKeZhuaChongWu()
    {
        // Called from JinJieUp when jinJie reaches 10.
        ChongWuPool.Instens.RemoveKeZhuaChongWu(this);
    }
}
