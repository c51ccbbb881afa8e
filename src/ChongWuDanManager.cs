/*
 * Drives the Dan screen. OnEnable enables the entry button only above level 49 and hides the
 * screen when TimeGetter reports -1. Otherwise it restores or migrates the next reset timestamp
 * from ES2, and once that time has passed it calls ChongZhiDan, which resets every Dan and
 * schedules the next reset. The smash button calls OpenDan, which charges needZuanShi through
 * PlayerDataModel and has dan[0] open and draw a random entry from ChongWuPool. The smash button
 * is shown only while dan[0] is unopened.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChongWuDanManager : MonoBehaviour
{
    #region 界面显示
    [SerializeField] private GameObject zhuJieMianGO;
    [SerializeField] private Button dianJiButton;
    [SerializeField] private GameObject jieShaoUIGO;
    [SerializeField] private Text tiShiText;
    #endregion



    [SerializeField] private Dan[] dan;//获取所有蛋
    [SerializeField] private Button zaDanButton;
    [SerializeField] private Text zuanShiText;//显示消耗的钻石

    private ChongWuClass chongWu;//抓到的宠物


    private long dangQianTime, chongZhiTime;//当前时间和下次刷新时间
    private string chongZhiTimeKey_New;
    private const string chongZhiIV = "DAN12335";

    /// <summary>
    /// Cost per smash; OpenDan compares it with BaoShi and then removes it through RemoveZuanShi.
    /// </summary>
    private int needZuanShi = 60;//抓蛋需要的钻石

    /// <summary>
    /// 打蛋（增加判断条件是因为刷新是实时刷新冲突）
    /// </summary>
    private void OpenDan()
    {
        //表示还有宠物没有被抓住
        if (ChongWuPool.Instens.KeZhuaChongWu.Count > 0)
        {
            // The pool-count check above comes first because Dan.ZaDan indexes KeZhuaChongWu at a
            // random position, which fails on an empty list; with the check, no diamonds are taken
            // when nothing is left.
            if (PlayerDataModel.GetInstance().BaoShi >= needZuanShi)
            {
                PlayerDataModel.GetInstance().RemoveZuanShi(needZuanShi);
                // Only dan[0] is opened here, even though ChongZhiDan resets the whole dan array.
                dan[0].ZaDan();
            }
            else
            {
                XuanZeGuanKa.Instens.SetTiShi_01("钻石不足！！", 0f);
            }

        }
        else
        {
            XuanZeGuanKa.Instens.SetTiShi_01("宠物已经被你抓完了，等作者更新吧！", 0f);
        }
        // This runs after either branch, so a refused attempt leaves the button visible and a
        // successful one hides it.
        zaDanButton.gameObject.SetActive(!dan[0].IsOpen);
    }


    /// <summary>
    /// 打开玩法说明界面
    /// </summary>
    public void OpenJieShaoUI()
    {
        jieShaoUIGO.SetActive(true);
    }
    /// <summary>
    /// 关闭蛋蛋玩法说明
    /// </summary>
    public void CloseJieShaoUI()
    {
        jieShaoUIGO.SetActive(false);
    }






    /// <summary>
    /// 充值，每天刷新一次
    /// </summary>
    public void ChongZhiDan()
    {
        //创建刷新加密字段
        chongZhiTimeKey_New = JiaMi.Encrypt_New("ChongWuDanTime_Key", chongZhiIV);
        //将蛋刷新为未打开的
        for (int a = 0; a < dan.Length; a++)
        {
            // Each Dan saves itself as unopened and gets a new random colour. After the loop the
            // next reset is worked out: at 23:00:00 the formula gives (1×3600 − 0 − 0)×1000 +
            // 21600000 = 25,200,000, which is seven hours later and lands on 06:00.
            dan[a].ChongZhiDan();
        }
        //记录当前时间
        dangQianTime = TimeGetter.Instance.Time;
        //将记录时间转换为int【】形，其中【0】是小时，【1】是分钟，【2】是秒
        int[] int_Time = TimeGetter.Instance.ZhuanHuanTime(dangQianTime);


        //刷新时间计算：以毫秒为单位，再加上6小时（21600000毫秒）
        //（（24-小时）*3600-分钟*60-秒）*1000+21600000，即次日6点
        long juLiChongZhi = (((24 - int_Time[0]) * 3600 - int_Time[1] * 60 - int_Time[2]) * 1000) + 21600000;

        //记录的时间＋下一个刷新的时间=下一个刷新的时间戳
        chongZhiTime = dangQianTime + juLiChongZhi;

        //保存下一个重置的时间戳
        ES2.Save(chongZhiTime, chongZhiTimeKey_New);

    }








    void Start()
    {
        zaDanButton.onClick.AddListener(OpenDan);
    }

    void OnEnable()
    {
        chongZhiTimeKey_New = JiaMi.Encrypt_New("ChongWuDanTime_Key", chongZhiIV);
        // Level 50 and above enables dianJiButton; 49 or below disables it. This check runs even
        // when the screen is hidden below.
        if (PlayerDataModel.GetInstance().GuanKaLevel > 49)
        {
            dianJiButton.interactable = true;
        }
        else
        {
            dianJiButton.interactable = false;
        }
        //判断是否到了刷新时间，到了就刷新今天可抓取的宠物蛋。
        if (TimeGetter.Instance.Time == -1)
        {

            // On -1 the screen and prompt are hidden and no reset happens, but the smash-button
            // line at the end still runs.
            zhuJieMianGO.SetActive(false);
            tiShiText.gameObject.SetActive(false);
        }
        else
        {
            zhuJieMianGO.SetActive(true);
            tiShiText.gameObject.SetActive(true);
            //判断是否有加密保存的数据
            if (ES2.Exists(chongZhiTimeKey_New))
            {
                // Same order as the chest screen: the derived key first, then the plain key copied
                // over and deleted, otherwise 0 to force an immediate reset.
                chongZhiTime = ES2.Load<long>(chongZhiTimeKey_New);
            }
            //如果没有加密保存的数据，判断是否有未改动的数据
            else if (ES2.Exists("ChongWuDanTime_Key"))
            {
                //记录下次充值时间
                chongZhiTime = ES2.Load<long>("ChongWuDanTime_Key");
                //创建加密数据保存记录时间
                ES2.Save(chongZhiTime, chongZhiTimeKey_New);
                //删除老数据
                ES2.Delete("ChongWuDanTime_Key");

            }
            //如果都没有设置为0，立刻刷新
            else
            {
                chongZhiTime = 0;
            }

            //判断是否到了刷新时间，到了就刷新（默认游戏打开时就会刷新）
            if (TimeGetter.Instance.Time >= chongZhiTime)
            {
                ChongZhiDan();
            }
        }

        //刷新界面状态
        zaDanButton.gameObject.SetActive(!dan[0].IsOpen);
    }

    //钻石数量颜色变化
    void PanDuanZuanShiShuLiangYanSe()
    {
        // Red while BaoShi is below needZuanShi, which is 60; white otherwise.
        if (PlayerDataModel.GetInstance().BaoShi < needZuanShi)
        {
            zuanShiText.color = Color.red;
        }
        else
        {
            zuanShiText.color = Color.white;
        }
    }
}
