/*
 * Holds the pet data shared across scenes: every definition, the catchable and synthesizable
 * lists, the caught pets grouped by attribute, the single carried pet, and a saved synthesis
 * count. The constructor fills the caught-pet dictionary with seven attribute keys, so lookups by
 * those values always find a list. Awake sets Instens and Start loads every definition and the
 * synthesis count, then keeps the object alive across scene loads. Capturing or synthesizing
 * upgrades a pet that is already held, or otherwise adds it; sums such as YiYouShuLiang and the
 * bonus totals are recomputed on each read.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChongWuPool : MonoBehaviour
{
    public static ChongWuPool Instens { get; private set; }
    /// <summary>
    /// Every definition; each one's Load runs in Start.
    /// </summary>
    [SerializeField] List<ChongWuClass> suoYouChongWu;

    List<ChongWuClass> keZhuaChongWu;
    List<ChongWuClass_GaoJi> heChengChongWu;
    int yiYouShuLiang;
    /// <summary>
    /// Caught pets keyed by attribute; a pet sits in the list of its own ShuXing.
    /// </summary>
    Dictionary<ShuXing, List<ChongWuClass>> yiZhuaChongWu;
    int heChengCiShu;
    string heChengKey;

    const string miMa = "YTRCVBFD";

    public List<ChongWuClass> SuoYouChongWu { get { return suoYouChongWu; } }
    public List<ChongWuClass> KeZhuaChongWu { get { return keZhuaChongWu; } }
    public List<ChongWuClass_GaoJi> HeChengChongWu { get { return heChengChongWu; } }
    public int YiYouShuLiang
    {
        get
        {
            // The field is only scratch space, and the total is rebuilt on every read.
            yiYouShuLiang = 0;
            foreach (var shuXing in yiZhuaChongWu.Keys)
            {
                yiYouShuLiang += yiZhuaChongWu[shuXing].Count;
            }
            return yiYouShuLiang;
        }
    }
    public Dictionary<ShuXing, List<ChongWuClass>> YiZhuaChongWu { get { return yiZhuaChongWu; } }
    public int HeChengCiShu { get { return heChengCiShu; } }

    public void AddHeChengCiShu()
    {
        heChengKey = JiaMi.Encrypt_New("ChongWuHeCheng_Key", miMa);
        heChengCiShu++;
        ES2.Save(heChengCiShu, heChengKey);
    }

    long dUp;
    public long chongWuDamageUp
    {
        get
        {
            // Adds up the DamageUp of every caught pet into a long; chongWuHpUp does the same for
            // HPUp.
            dUp = 0;
            foreach (var shuXing in yiZhuaChongWu.Keys)
            {
                foreach(var chongWu in yiZhuaChongWu[shuXing])
                {
                    dUp += chongWu.DamageUp;
                }
            }
            return dUp;
        }
    }
    long hUp;
    public long chongWuHpUp
    {
        get
        {
            hUp = 0;
            foreach (var shuXing in yiZhuaChongWu.Keys)
            {
                foreach (var chongWu in yiZhuaChongWu[shuXing])
                {
                    hUp += chongWu.HPUp;
                }
            }
            return hUp;
        }
    }

    /// <summary>
    /// Unity applies the Inspector values of the serialized fields suoYouChongWu and xieDaiChongWu
    /// after this constructor runs, so only the other collections keep what is built here.
    /// </summary>
    public ChongWuPool()
    {
        suoYouChongWu = new List<ChongWuClass>();
        keZhuaChongWu = new List<ChongWuClass>();
        heChengChongWu = new List<ChongWuClass_GaoJi>();
        Dictionary<ShuXing, List<ChongWuClass>> yiZhua = new Dictionary<ShuXing, List<ChongWuClass>>();
        yiZhua.Add(ShuXing.Wu, new List<ChongWuClass>());
        yiZhua.Add(ShuXing.Feng, new List<ChongWuClass>());
        yiZhua.Add(ShuXing.Shui, new List<ChongWuClass>());
        yiZhua.Add(ShuXing.Huo, new List<ChongWuClass>());
        yiZhua.Add(ShuXing.Di, new List<ChongWuClass>());
        yiZhua.Add(ShuXing.Guang, new List<ChongWuClass>());
        yiZhua.Add(ShuXing.An, new List<ChongWuClass>());
        yiZhuaChongWu = yiZhua;
        xieDaiChongWu = new List<ChongWuClass>();
    }

    private void Awake()
    {
        // A copy from loading the pool's scene again goes; the kept pool stays Instens.
        if (Instens != null && Instens != this) { Destroy(gameObject); return; }
        Instens = this;
    }

    private void Start()
    {
        heChengKey = JiaMi.Encrypt_New("ChongWuHeCheng_Key", miMa);
        for (int i = 0; i < suoYouChongWu.Count; i++)
        {
            suoYouChongWu[i].Load();
        }
        if (ES2.Exists(heChengKey))
        {
            heChengCiShu = ES2.Load<int>(heChengKey);
        }
        else
        {
            heChengCiShu = 0;
        }

        // Runs after Awake's duplicate check, so only the instance that is kept survives the scene
        // change that ChongWuManager makes.
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// 抓捕宠物
    /// </summary>
    public void ZhuBuChengGong(ChongWuClass c)
    {
        int yiYouShu = 0;
        foreach (var shuXing in yiZhuaChongWu.Keys)
        {
            foreach(var chongWu in yiZhuaChongWu[shuXing])
            {
                if (chongWu == c)
                {
                    chongWu.JinJieUp();
                    yiYouShu++;
                }
            }
        }
        if(yiYouShu == 0)
        {
            c.JinJieUp();
            AddYiYouChongWu(c);
        }
    }

    /// <summary>
    /// 合成宠物
    /// </summary>
    public void HeChengChengGong(ChongWuClass_GaoJi c, float jiChengLv)
    {
        int yiYouShu = 0;
        foreach (var shuXing in yiZhuaChongWu.Keys)
        {
            foreach (var chongWu in yiZhuaChongWu[shuXing])
            {
                if (chongWu == c)
                {
                    chongWu.GetComponent<ChongWuClass_GaoJi>().HeCheng(jiChengLv);
                    yiYouShu++;
                }
            }
        }
        if(yiYouShu == 0)
        {
            c.HeCheng(jiChengLv);
            AddYiYouChongWu(c);
        }
        for(int i = 0; i<c.NeedChongWu.Length; i++)
        {
            c.NeedChongWu[i].DeleteSave();
            yiZhuaChongWu[c.NeedChongWu[i].ShuXing].Remove(c.NeedChongWu[i]);
        }
    }

    /// <summary>
    /// 将抓到的宠物添加到已有宠物栏
    /// </summary>
    public void AddYiYouChongWu(ChongWuClass c)
    {
        yiZhuaChongWu[c.ShuXing].Add(c);
    }

    /// <summary>
    /// 卖出宠物
    /// </summary>
    public void RemoveYiYouChongWu(ChongWuClass c)
    {
        yiZhuaChongWu[c.ShuXing].Remove(c);
    }

    /// <summary>
    /// 添加可抓宠物
    /// </summary>
    public void AddKeZhuaChongWu(ChongWuClass c)
    {
        keZhuaChongWu.Add(c);
    }

    public void RemoveKeZhuaChongWu(ChongWuClass c)
    {
        keZhuaChongWu.Remove(c);
    }

    public void AddHeChengChongWu(ChongWuClass_GaoJi c)
    {
        heChengChongWu.Add(c);
    }

    [SerializeField] List<ChongWuClass> xieDaiChongWu;
    public List<ChongWuClass> XieDaiChongWuShu { get { return xieDaiChongWu; } }
    /// <summary>
    /// Returns the carried pet, or null when nothing is carried.
    /// </summary>
    public ChongWuClass XieDaiChongWu
    {
        get
        {
            if (xieDaiChongWu.Count == 0)
            {
                return null;
            }
            else
            {
                return xieDaiChongWu[0];
            }
        }
    }

    /// <summary>
    /// At most one pet is carried: the old one gets QuXiaoXieDai and is replaced by c.
    /// </summary>
    public void AddXieDaiChongWu(ChongWuClass c)
    {
        if(xieDaiChongWu.Count > 0)
        {
            xieDaiChongWu[0].QuXiaoXieDai();
            xieDaiChongWu.RemoveAt(0);
            xieDaiChongWu.Add(c);
        }
        else
        {
            xieDaiChongWu.Add(c);
        }
    }

    /// <summary>
    /// Requires a carried pet, since RemoveAt(0) throws on an empty list; QuXiaoXieDai is not
    /// called here.
    /// </summary>
    public void QuXiaoXieDaiChongWu()
    {
        xieDaiChongWu.RemoveAt(0);
    }

    /// <summary>
    /// 抓到的宠物因为新添加或者进阶 导致排序出现问题时手动排序
    /// </summary>
    public void PaiXu()
    {
        yiZhuaChongWu[ShuXing.Wu].Sort(BiJiaoXiYouDu);
        yiZhuaChongWu[ShuXing.Feng].Sort(BiJiaoXiYouDu);
        yiZhuaChongWu[ShuXing.Shui].Sort(BiJiaoXiYouDu);
        yiZhuaChongWu[ShuXing.Huo].Sort(BiJiaoXiYouDu);
        yiZhuaChongWu[ShuXing.Di].Sort(BiJiaoXiYouDu);
        yiZhuaChongWu[ShuXing.Guang].Sort(BiJiaoXiYouDu);
        yiZhuaChongWu[ShuXing.An].Sort(BiJiaoXiYouDu);

    }

    int BiJiaoXiYouDu(ChongWuClass x, ChongWuClass y)
    {
        // Compares the enum values, e.g. 2 and 0 give a positive result, so the pet with 0 sorts
        // first.
        return (int)x.XiYouDu - (int)y.XiYouDu;
    }

    /// <summary>
    /// 删除进度
    /// </summary>
    public void DeleteSave()
    {
        foreach(var shuXing in yiZhuaChongWu.Keys)
        {
            foreach(var chongWu in yiZhuaChongWu[shuXing])
            {
                chongWu.DeleteSave();
            }
        }
    }
}
