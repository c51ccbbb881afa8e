/*
 * Counts ads against a limit of 20 plus ShengMingShuDate's GuangGaoMax, kept in ObscuredPrefs. The
 * lazy singleton loads on creation. Every remaining-count query reloads from prefs and clears the
 * count once the real time reaches the saved reset time, which is then moved forward. When no real
 * time is available, the count is set to the limit so none remain.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class GuangGaoCiShu  {

    private static GuangGaoCiShu _instance;

    /// <summary>
    /// 广告的次数
    /// </summary>
    private ObscuredInt guangGaoCiShu;

    /// <summary>
    /// 广告上限
    /// </summary>
    private const int guangGaoShangXian = 20;

    /// <summary>
    /// 广告次数重置时间
    /// </summary>
    private long dangQianTime;
    private long chongZhiTime;

    private GuangGaoCiShu()
    {
        Load();
    }

    public int GetGuangGaoShangXian()
    {
        return guangGaoShangXian + ShengMingShuDate.GetIntance().GuangGaoMax;
    }

   

    public int GetGuangGaoCiShu()
    {
        return guangGaoCiShu;
    }
    /// <summary>
    /// 增加次数
    /// </summary>
    public bool AddCiShu()
    {
        // At the limit it checks for a reset but still returns false and skips the increment, even
        // when the reset has just cleared the count.
        if (guangGaoCiShu >= GetGuangGaoShangXian())
        {
            PanDuanChongZhi();

            return false;
        }
        else
        {
            guangGaoCiShu++;

            ObscuredPrefs.SetInt("GuanGaoCiShu_Key", guangGaoCiShu);
            return true;
        }
    }

    /// <summary>
    /// 剩余次数
    /// </summary>
    public int GetGuangGaoShengYu()
    {
        Load();
        
        return this.GetGuangGaoShangXian() - guangGaoCiShu;
    }


    public void Load()
    {
        if (TimeGetter.Instance.Time == -1)
        {
            guangGaoCiShu = GetGuangGaoShangXian();
        }
        else
        {
            guangGaoCiShu = ObscuredPrefs.GetInt("GuanGaoCiShu_Key", 0);

            chongZhiTime = ObscuredPrefs.GetLong("ChongZhiGuangGaoCiShu_Key_new_1", 0);

            // A stored reset time of 0, as on first run, is reached by any real time, so the first
            // load starts a fresh period.
            PanDuanChongZhi();

            Debug.Log("广告次数重制时间:"+chongZhiTime);
        }
    }


    /// <summary>
    /// 判断广告是否可以重置
    /// </summary>
    private void PanDuanChongZhi()
    {
        if (TimeGetter.Instance.Time >= chongZhiTime)
        {
            ChongZhiCiShu();
        }
    }

    void ChongZhiCiShu()
    {
        guangGaoCiShu = 0;
        ObscuredPrefs.SetInt("GuanGaoCiShu_Key", guangGaoCiShu);
        dangQianTime = TimeGetter.Instance.Time;

        //获取系统时间，算出到次日0时再加6小时（次日6时）的毫秒数
        int[] shiJianShuZu = TimeGetter.Instance.ZhuanHuanTime(dangQianTime);
     
        // Taking elements 0, 1 and 2 as hour, minute and second, 22:30:00 gives
        // (2×3600−1800)×1000+21600000 = 27000000 ms, which is 7.5 hours later.
        long juLiChongZhi = ((24 - shiJianShuZu[0]) * 3600 - shiJianShuZu[1] * 60 - shiJianShuZu[2]) * 1000 + 21600000;

        chongZhiTime = dangQianTime + juLiChongZhi;

        ObscuredPrefs.SetLong("ChongZhiGuangGaoCiShu_Key_new_1", chongZhiTime);
    }

    public static GuangGaoCiShu GetIntance()
    {
        if (_instance == null)
        {
            _instance = new GuangGaoCiShu();
        }
        return _instance;
    }
}
