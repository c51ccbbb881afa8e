using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// The game clock. It seeds from a network time response and then advances locally by frame time.
/// Time is in milliseconds since 1970.
/// </summary>
public class TimeGetter : MonoBehaviour
{

    // single ton
    public static TimeGetter Instance { get; private set; }

    // indicate that the time has been inited
    private bool inited;

    [SerializeField]
    private long time;

    // 网络时间的地址
    [SerializeField]
    private string timeUrl = "http://www.hko.gov.hk/cgi-bin/gts/time5a.pr?a=1";


    // 数组【0】时，数组【1】分，数组【2】秒
    [SerializeField]
    private int[] shiJianShuZu;


    // 上线时间，10s刷新一次
    private float t = 0;
    // 游戏是不是暂停
    private bool isPaused;


    public long Time
    {
        get
        {
            // Until the first successful fetch, Time returns -1, which is below any real target
            // time.
            return (inited) ? (time) : (-1);
        }
    }

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The clock persists across scene loads. Instance is still overwritten by any later Awake,
        // though.
        DontDestroyOnLoad(gameObject);

        // request the time
        StartCoroutine(this.GetWangLuoTime());
    }

    private void Update()
    {
        if (this.inited)
        {
            // add unscaled delta time: the real-world clock goes on while the game is paused
            this.time += Convert.ToInt64(UnityEngine.Time.unscaledDeltaTime * 1000);
            this.shiJianShuZu = ZhuanHuanTime(time);
        }
        else
        {
            // Retries are attempted every 10 seconds, and only while uninitialised and the network
            // is reachable.
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                this.t += UnityEngine.Time.deltaTime;
                if (this.t >= 10)
                {
                    // 每隔10s刷新一扇网络时间
                    this.StartCoroutine(this.GetWangLuoTime());
                    this.t = 0;
                }
            }
        }
    }

    IEnumerator GetWangLuoTime()
    {

        using (WWW www = new WWW(timeUrl))
        {
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                // The first two characters of the response are dropped before parsing. A response
                // that does not parse as a number throws here, before inited is set, so a clock not
                // yet set stays -1 and the retries go on.
                string timeString = www.text.Substring(2);
                time = Convert.ToInt64(timeString);
                inited = true;
            }
        }

    }

    // 时间类型转换
    public int[] ZhuanHuanTime(long tt)
    {
        // The time itself is shifted by the device time zone (with daylight saving at that date),
        // so Hour, Minute and Second are local clock values.
        DateTime dtStart = new System.DateTime(1970, 1, 1);
        DateTime dtResult = TimeZone.CurrentTimeZone.ToLocalTime(dtStart.AddMilliseconds(Convert.ToDouble(tt)));
        int hour = dtResult.Hour;
        int minute = dtResult.Minute;
        int second = dtResult.Second;
        int[] inArray = { hour, minute, second };
        return inArray;
    }

    // 获取当前时间
    public int[] ZhuanHuanNYR()
    {
        DateTime dtResult = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1)).AddMilliseconds(Convert.ToDouble(time));
        int year = dtResult.Year;
        int month = dtResult.Month;
        int day = dtResult.Day;
        int[] inArray = { year, month, day };
        return inArray;
    }

    /// <summary>
    /// Compares today's local year, month and day with qiXian, given as {year, month, day}. It is
    /// true only when today is strictly after that date; the same day counts as not yet expired.
    /// </summary>
    public bool IsGuoQi(int[] qiXian)
    {
        int[] shiJian = this.ZhuanHuanNYR();
        if (shiJian[0] < qiXian[0])
        {
            return false;
        }
        else
        {
            if (shiJian[0] == qiXian[0])
            {
                if (shiJian[1] < qiXian[1])
                {
                    return false;
                }
                else
                {
                    if (shiJian[1] == qiXian[1])
                    {
                        if (shiJian[2] <= qiXian[2])
                        {
                            return false;
                        }
                        else
                        {
                            return true;
                        }
                    }
                    else
                    {
                        return true;
                    }
                }
            }
            else
            {
                return true;
            }
        }
    }

    // 倒计时里面需要的方法
    public string JiSuanTime(long t)
    {
        long day = t / (24 * 60 * 60); //计算天数
        long hour = (t % (24 * 60 * 60)) / (60 * 60); //计算小时数
        long minute = (t % (24 * 60 * 60) % (60 * 60)) / 60; //计算分钟数
        long second = (t % (24 * 60 * 60) % (60 * 60)) % 60;//计算秒数

        string str;

        if (day == 0 && hour == 0 && minute == 0)
        {
            str = second + "秒";
        }
        else if (day == 0 && hour == 0 && minute != 0)
        {
            str = minute + "分" + second + "秒";
        }
        else if (day == 0 && hour != 0)
        {
            str = hour + "时" + minute + "分";
        }
        else
        {
            str = day + "天" + hour + "时" + minute + "分";
        }

        return str;
    }


    // 游戏暂停时候
    void OnApplicationFocus(bool hasFocus)
    {
        // Regaining focus refetches the time, which corrects drift from the period when Update was
        // not running.
        this.isPaused = !hasFocus;
        if (hasFocus)
        {
            StartCoroutine(this.GetWangLuoTime());
        }
    }

    // 游戏暂停时候
    void OnApplicationPause(bool pauseStatus)
    {
        this.isPaused = pauseStatus;
    }
}
