/*
 * Keeps a countdown from a start time saved in PlayerPrefs and sets Animator triggers from
 * PlayerDataModel's PaiQianZhuangTai every frame. While that state is 1, KaiShiTimeSpan subtracts
 * the elapsed seconds from PaiQianTime and moves the state to 2 once none remain.
 */
using UnityEngine;
using System;

public class ZhaoMuDaTing : MonoBehaviour {



    private Animator paiQianDongHua;
    private long shiJianCha;
    /// <summary>
    /// ZhaoMuManager writes the start time under this same key string, so the two must match.
    /// </summary>
    private string timeKey = "Time_PaiQian_Key";

    public long ShiJianCha
    {
        get
        {
            return shiJianCha;
        }
    }


    public void GetTime()
    {
        long now = TimeGetter.Instance.Time;
        PlayerPrefs.SetString(timeKey, now.ToString());
    }
    public void KaiShiTimeSpan()
    {
        long now = TimeGetter.Instance.Time;
        long kaiShiShiJian = Convert.ToInt64(PlayerPrefs.GetString(timeKey, "1500983977614"));
        // TimeGetter values are divided by 1000 here, e.g. PaiQianTime 600 with 90000 elapsed
        // leaves 510.
        shiJianCha = PlayerDataModel.GetInstance().PaiQianTime - ((now - kaiShiShiJian) / 1000);
        if (shiJianCha <= 0)
        {
            PlayerDataModel.GetInstance().SetPaiQianZhuangTai(2);
        }

    }



    // Use this for initialization
    void Start () {
        paiQianDongHua = gameObject.GetComponent<Animator>();
    }
	
	void OnEnable () {
		if(PlayerDataModel.GetInstance().PaiQianZhuangTai == 1)
        {
            KaiShiTimeSpan();
        }
	}

    
    // Update is called once per frame
    void Update () {
        if (PlayerDataModel.GetInstance().PaiQianZhuangTai == 1)
        {
            KaiShiTimeSpan();
            paiQianDongHua.SetTrigger("PaiQianZhong");
        }
        else if (PlayerDataModel.GetInstance().PaiQianZhuangTai == 0)
        {
            paiQianDongHua.SetTrigger("WuPaiQian");
        }
        if (PlayerDataModel.GetInstance().PaiQianZhuangTai == 2)
        {
            paiQianDongHua.SetTrigger("PaiQianOK");
        }
    }
}
