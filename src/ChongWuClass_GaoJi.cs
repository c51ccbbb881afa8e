/*
 * A pet made by synthesis from the pets in needChongWu. Its attack and HP bases are not the
 * Inspector values but stored boosts, which Load reads and which default to 0. Each HeCheng adds a
 * share of the ingredients' current bonuses to these boosts, then resets the ingredients. DamageUp
 * and HPUp use jinJie only as an on/off switch, not as a multiplier.
 */
using UnityEngine;

public class ChongWuClass_GaoJi : ChongWuClass
{
    [SerializeField]
    private ChongWuClass[] needChongWu;
    [SerializeField]
    private int heChengNeedZuanShi;
    [SerializeField]
    private int heChengNeedJinHuaShi;

    /// <summary>
    /// Unlike the base-class keys, these are built from the first name and miMa only, without the
    /// player's key.
    /// </summary>
    private string damegeUpKey_New;
    private string hpUpKey_New;
    /// <summary>
    /// Second argument to JiaMi.Encrypt_New for the two boost keys.
    /// </summary>
    private const string miMa = "YHNTGBFV";//高级宠物存档的密码
    /// <summary>
    /// Scratch sums, reset to 0 at the start of each sum method.
    /// </summary>
    protected long dUp;
    protected long hUp;

    /// <summary>
    /// 获取合成高级宠物需要的宠物
    /// </summary>
    public ChongWuClass[] NeedChongWu { get { return needChongWu; } }

    /// <summary>
    /// 需要多少钻石来合成
    /// </summary>
    public int HeChengNeedZuanShi { get { return heChengNeedZuanShi; } }

    public int HeChengNeedJinHuaShi { get { return heChengNeedJinHuaShi; } }

    /// <summary>
    /// 宠物攻击力
    /// </summary>
    public override long DamageUp { get { return damegeUp * level * (jinJie > 0 ? 1 : 0) * (jinHua + 1); } }

    /// <summary>
    /// 宠物生命值
    /// </summary>
    public override long HPUp { get { return hPUp * level * (jinJie > 0 ? 1 : 0) * (jinHua + 1); } }

    public override void Load()
    {
        // The base load runs first, so level, jinJie, jinHua and the pool lists are set before the
        // boosts replace the Inspector values.
        base.Load();

        //Damege up
        damegeUpKey_New = JiaMi.Encrypt_New(chongWuname[0] + "_DamegeUpKey", miMa);
        hpUpKey_New = JiaMi.Encrypt_New(chongWuname[0] + "_HpUpKey", miMa);
        if (ES2.Exists(damegeUpKey_New)) damegeUp = ES2.Load<long>(damegeUpKey_New);
        else damegeUp = 0;

        //Hp up
        if (ES2.Exists(hpUpKey_New)) hPUp = ES2.Load<long>(hpUpKey_New);
        else hPUp = 0;

        if (isHeChengBool) ChongWuPool.Instens.AddHeChengChongWu(this);
    }

    /// <summary>
    /// 合成高级宠物
    /// </summary>
    public void HeCheng(float jiChengLv)
    {
        damegeUpKey_New = JiaMi.Encrypt_New(chongWuname[0] + "_DamegeUpKey", miMa);
        hpUpKey_New = JiaMi.Encrypt_New(chongWuname[0] + "_HpUpKey", miMa);
        // Raises jinJie, so a first synthesis from jinJie 0 turns on DamageUp and HPUp.
        JinJieUp();
        // jiChengLv scales the sum, e.g. sources of 100 and 50 with jiChengLv 0.5 add 75.
        damegeUp += (long)(YongJiuDamage() * jiChengLv);
        ES2.Save<long>(damegeUp, damegeUpKey_New);
        hPUp += (long)(YongJiuHP() * jiChengLv);
        ES2.Save<long>(hPUp, hpUpKey_New);
        // Must follow both sums: resetting sets each ingredient's level to 1 and jinJie to 0, so
        // their DamageUp and HPUp would read 0.
        XiaoChuChongWu();
    }

    /// <summary>
    /// 计算需要的宠物的攻击力加成和
    /// </summary>
    /// <returns></returns>
    private long YongJiuDamage()
    {
        // Uses each ingredient's own DamageUp, including its level, jinJie and jinHua, or the
        // override if the ingredient is itself a ChongWuClass_GaoJi.
        dUp = 0;
        for (int i = 0; i < needChongWu.Length; i++)
        {
            dUp += needChongWu[i].DamageUp;
        }
        return dUp;
    }

    /// <summary>
    /// 计算需要的宠物的生命值加成和
    /// </summary>
    /// <returns></returns>
    private long YongJiuHP()
    {
        hUp = 0;
        for (int i = 0; i < needChongWu.Length; i++)
        {
            hUp += needChongWu[i].HPUp;
        }
        return hUp;
    }

    /// <summary>
    /// 消耗宠物
    /// </summary>
    private void XiaoChuChongWu()
    {
        for (int i = 0; i < needChongWu.Length; i++)
        {
            // Resetting and then reloading puts each ingredient back into the pool lists that
            // match its reset values.
            needChongWu[i].DeleteSave();
            needChongWu[i].Load();
        }
    }

    /// <summary>
    /// 放生宠物，该宠物钥匙初始化状态
    /// </summary>
    public void FangSheng()
    {
        // Resets level, jinJie, jinHua and xieDai, and saves them, before removing the pet from
        // the owned list.
        DeleteSave();
        ChongWuPool.Instens.RemoveYiYouChongWu(this);
        damegeUp = 0;
        hPUp = 0;
        damegeUpKey_New = JiaMi.Encrypt_New(chongWuname[0] + "_DamegeUpKey", miMa);
        hpUpKey_New = JiaMi.Encrypt_New(chongWuname[0] + "_HpUpKey", miMa);
        ES2.Save<long>(damegeUp, damegeUpKey_New);
        ES2.Save<long>(hPUp, hpUpKey_New);
        // Load reads the zeroed boosts back and re-registers the pet from its reset state, which
        // keeps it out of the owned list.
        Load();
    }

}
