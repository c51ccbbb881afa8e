/*
 * Runs the panel where a PaiQian is set up, started, cancelled and collected, and keeps its
 * widgets in step with PlayerDataModel. Selection methods change guanKa, nanDu, renKou or ciShu,
 * save them to PlayerPrefs and call SetWuZiAndText, which recomputes the two resource costs, the
 * drop preview and paiQianTime. KaiShiPaiQian spends the resources, moves PaiQianZhuangTai to 1
 * and stamps the start time that ZhaoMuDaTing counts down from; PaiQianWanCheng shows the rewards
 * and returns the state to 0. Update repeats the recompute and the state-driven layout every
 * frame, so changes made elsewhere show up without extra calls.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class ZhaoMuManager : MonoBehaviour {

    public GameObject xuanZeGuanKaGO;
    /// <summary>
    /// Fetched in Init and used for hint popups; SetNanDu reaches its hints through
    /// XuanZeGuanKa.Instens instead.
    /// </summary>
    private XuanZeGuanKa xuanZeGuanKa;

    public GameObject zhaoMuDaTingGO;
    private ZhaoMuDaTing zhaoMuDaTing;

    /// <summary>
    /// One-based: every boss lookup reads SuoYouBoss[guanKa - 1], and 49 switches the drop and time
    /// rules to their special case.
    /// </summary>
    [SerializeField]private int guanKa;
    /// <summary>
    /// Either 0 or 1; picks DiaoLuo00 or DiaoLuo01, the HpMax_JB entry, and the cost and experience
    /// multipliers.
    /// </summary>
    private int nanDu;
    public Text guanKaText;

    private Boss boss;
    public Image bossImage;
    
    private int renKou;
    public Text renKouText;

    private int ciShu;
    public Text ciShuText;

    /// <summary>
    /// Filled by GetBossHP from the current boss and nanDu just before paiQianTime is derived from
    /// it.
    /// </summary>
    private long bossHP;

    public GameObject[] diaoLuoGO;
    public GameObject diaoLuoSiLiaoGO;

    //已知：怪物总血量，部队1s：总伤害
    //需要人口满足：部队1s总伤害/怪物血量 <= *s
    //派遣时间：人口越多伤害越高（N分钟）

    //ui显示：1.耗木材数量，文字变红
    //        2.耗时N秒

    #region 物资隐藏——柴、铁

    public GameObject muCaiGO;
    private int wuZi_MuCai;
    public Text wuZi_MuCai_Text;
    /// <summary>
    /// Set by GetWuZi; true when the cost is zero or covered by stock, and KaiShiPaiQian needs this
    /// flag and kuangShiBool both true.
    /// </summary>
    private bool muCaiBool;

    public GameObject kuangShiGO;
    private int wuZi_KuangShi;
    public Text wuZi_KuangShi_Text;
    private bool kuangShiBool;

    #endregion

    public Button paiQianButton,
                  quXiaoButton,
                  shouHuoButton;
    /// <summary>
    /// Seconds, at least 60; handed to PlayerDataModel.SetPaiQianTimes and to TimeGetter.JiSuanTime
    /// for display.
    /// </summary>
    private long paiQianTime;
    public Text paiQianTimeText;

    
    public Button  xuanGuanButton_L,
                   xuanGuanButton_R,
                   xuanZeCiShuButton_L,
                   xuanZeCiShuButton_R,
                   xuanZeRenKouButton_L,
                   xuanZeRenKouButton_R,
                   xuanZeRenKouButton_L_01,
                   xuanZeRenKouButton_R_01,
                   button_NanDu00,
                   button_NanDu01;

    public GameObject wuZiGO, tiShiGO;
    private Text tiShiText;

     
    public GameObject queRenTiShiGO;

    public GameObject paiQianChengGongUI;
    public GameObject[] diaoLuoZhuangBei;


    public GameObject diaoLuoEXP,
                      diaoLuoZuanShi,
                      diaoLuoSiLiao;


    /// <summary>
    /// 改变关卡数   
    /// </summary>
    /// <param name="zengLiang"></param>
    public void AddGuanKa(int zengLiang)
    {
        // Every drop slot is hidden first because SetWuZiAndText only turns on the slots that the
        // new guanKa and nanDu use.
        foreach (GameObject item in diaoLuoGO)
        {
            item.SetActive(false);
        }
        guanKa += zengLiang;
        // Kept at 1 or more. Once the value reaches GuanKaLevel - 1 it is set to GuanKaLevel - 1
        // (at least 1), or to 49 when above 49; e.g. with GuanKaLevel 10, 9 + 1 = 10 is pulled
        // back to 9.
        if(guanKa <= 1)
        {
            guanKa = 1;
        }
        else if(guanKa >= PlayerDataModel.GetInstance().GuanKaLevel-1)
        {
            
            if(guanKa > 49)
            {
                guanKa = 49;
            }
            else
            {
                guanKa = Math.Max(1, PlayerDataModel.GetInstance().GuanKaLevel - 1);//关卡上限
            }
        }
        // Changing guanKa always resets nanDu to 0, so the second difficulty has to be picked
        // again for each new guanKa.
        SetNanDu(0);
        boss = BossPool.Instens.SuoYouBoss[guanKa-1];
        // Read back in Start to restore the last choice.
        PlayerPrefs.SetInt("PaiQianGuanKa_Key",guanKa);
        SetWuZiAndText(nanDu);
    }

    public void SetNanDu(int n)
    {
        // A positive n is kept only when GuanKaLevel is above 49 and, for guanKa above 1, the
        // previous boss has a non-zero TongGuan; e.g. guanKa 5 checks SuoYouBoss[3]. Any refusal
        // shows a hint and falls back to 0.
        if (n > 0)
        {
            if (PlayerDataModel.GetInstance().GuanKaLevel > 49)
            {
                if (guanKa == 1)
                {
                    nanDu = n;
                }
                else if (BossPool.Instens.SuoYouBoss[guanKa - 2].TongGuan == 0)
                {
                    XuanZeGuanKa.Instens.SetTiShi_01("请先通关上一关的精英模式！", 0.1f);
                    nanDu = 0;
                }
                else
                {
                    nanDu = n;
                }
            }
            else
            {
                XuanZeGuanKa.Instens.SetTiShi_01("通关一周目后解锁！", 0.1f);
                nanDu = 0;
            }
        }
        else
        {
            nanDu = n;
        }
        // Saved whether or not the request was granted.
        PlayerPrefs.SetInt("PaiQianNanDu_Key", nanDu);
    }



    public void JinRuPaiQian(int l, int n)
    {
        // Ignored unless PaiQianZhuangTai is 0, so a running or finished PaiQian keeps its guanKa
        // and nanDu. l is used as a one-based guanKa without the clamping that AddGuanKa applies.
        if (PlayerDataModel.GetInstance().PaiQianZhuangTai == 0)
        {
            foreach (GameObject item in diaoLuoGO)
            {
                item.SetActive(false);
            }
            guanKa = l;
            SetNanDu(n);
            boss = BossPool.Instens.SuoYouBoss[guanKa - 1];
            PlayerPrefs.SetInt("PaiQianGuanKa_Key", guanKa);
            SetWuZiAndText(nanDu);
        }
    }

    /// <summary>
    /// 改变派遣人口
    /// </summary>
    /// <param name="renShu"></param>
    public void AddRenKou(int renShu)
    {
        int renKou_KongXian = PlayerDataModel.GetInstance().RenKou_KongXian;
        // With no idle population nothing changes except a hint; otherwise renShu and the idle
        // count go through PanDuanIntMin and the result is added to RenKou_ZhaoMu.
        if(renKou_KongXian == 0)
        {
            xuanZeGuanKa.SetTiShi_01("空闲人口不足！！",0.1f);
        }
        else
        {
            PlayerDataModel.GetInstance().AddRenKou_ZhaoMu(PlayerDataModel.GetInstance().PanDuanIntMin(new int[] { renShu, renKou_KongXian }));
            // renKou is re-read from the model so the field shows what the model holds, not what
            // was asked for.
            renKou = PlayerDataModel.GetInstance().RenKou_ZhaoMu;
            SetWuZiAndText(nanDu);
        }  
    }
    //减少人口
    public void RemoveRenKou(int renShu)
    {
        int renKou_ZhaoMu = PlayerDataModel.GetInstance().RenKou_ZhaoMu;        
        // Same pattern as AddRenKou with the PanDuanIntMin result negated, paired with the current
        // RenKou_ZhaoMu instead of the idle count.
        PlayerDataModel.GetInstance().AddRenKou_ZhaoMu(-PlayerDataModel.GetInstance().PanDuanIntMin(new int[] { renShu, renKou_ZhaoMu }));
        renKou = PlayerDataModel.GetInstance().RenKou_ZhaoMu;
        SetWuZiAndText(nanDu);
    }


    /// <summary>
    /// 改变派遣次数
    /// </summary>
    /// <param name="zengLiang"></param>
    public void AddCiShu(int zengLiang)
    {
        ciShu += zengLiang;
        // Kept within 1 to 10; e.g. 10 + 1 stays 10 and 1 - 1 becomes 1.
        if (ciShu <= 1)
        {
            ciShu = 1;
        }
        else if (ciShu >= 10)
        {
            ciShu = 10;//上限
        }
        PlayerPrefs.SetInt("PaiQianCiShu",ciShu);
        SetWuZiAndText(nanDu);
    }

    //设置物资
    private void SetWuZiAndText(int n)
    {

        // The path uses two digits, so guanKa 7 loads BossSprites/UI_GuanKa_07 from a Resources
        // folder.
        bossImage.sprite = Resources.Load<Sprite>("BossSprites/UI_GuanKa_" + guanKa.ToString("00"));
        guanKaText.text = "第" + guanKa.ToString() + "关";

        // Below 49, nanDu 0 previews two items from DiaoLuo00 and nanDu 1 one item from DiaoLuo01
        // with the second slot hidden; guanKa 49 shows diaoLuoSiLiaoGO instead. The indexing needs
        // diaoLuoGO and DiaoLuo00 to have at least two entries and DiaoLuo01 at least one.
        if (guanKa < 49)
        {
            if (n == 0)
            {
                diaoLuoGO[0].SetActive(true);
                diaoLuoGO[0].GetComponent<Image>().sprite = boss.DiaoLuo00[0].ZhuangBeiSprite;
                diaoLuoGO[0].gameObject.transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo00[0].ZhuangBeiName;
                diaoLuoGO[1].SetActive(true);
                diaoLuoGO[1].GetComponent<Image>().sprite = boss.DiaoLuo00[1].ZhuangBeiSprite;
                diaoLuoGO[1].gameObject.transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo00[1].ZhuangBeiName;
            }
            else if (n == 1)
            {
                diaoLuoGO[0].SetActive(true);
                diaoLuoGO[0].GetComponent<Image>().sprite = boss.DiaoLuo01[0].ZhuangBeiSprite;
                diaoLuoGO[0].gameObject.transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo01[0].ZhuangBeiName;
                diaoLuoGO[1].SetActive(false);
            }
            diaoLuoSiLiaoGO.SetActive(false);
        }else if(guanKa == 49)
        {
            diaoLuoSiLiaoGO.SetActive(true);
        }
        

        ciShuText.text = "刷" + ciShu.ToString()+"次";
        renKouText.text = "派" + renKou.ToString() + "人";

        // Costs grow with guanKa and ciShu and are 46 times higher for nanDu 1; e.g. guanKa 3 and
        // ciShu 2 give 360 and 300 at nanDu 0, and 16560 and 13800 at nanDu 1.
        wuZi_MuCai = 60 * guanKa * ciShu * (nanDu == 0 ? 1 : 46);
        wuZi_KuangShi = 50 * guanKa * ciShu * (nanDu == 0 ? 1 : 46);
        GetWuZi(wuZi_MuCai ,wuZi_KuangShi);

        // Button and time are only worked out while PaiQianZhuangTai is 0; in states 1 and 2
        // PanDuanZhuangTai hides this button.
        if (PlayerDataModel.GetInstance().PaiQianZhuangTai == 0)
        {
            if (PlayerDataModel.GetInstance().RenKou_ZhaoMu > 0)
            {
                paiQianButton.interactable = true;
                GetBossHP(n);
                // Refreshes ZhanDouLi before it is used as a divisor below.
                PlayerDataModel.GetInstance().GetZhanDouLi();
                if(guanKa == 49)
                {
                    // Fixed base at guanKa 49 with integer maths left to right: renKou 7 and ciShu
                    // 2 give 90000 / 7 = 12857, then 25714.
                    paiQianTime = 90000 / renKou * ciShu ;
                }
                else
                {
                    // Long division evaluated left to right, truncating at each step: bossHP
                    // 1000000, ZhanDouLi 500, renKou 4 and ciShu 3 give 2000, then 500, then 1500.
                    paiQianTime = bossHP / PlayerDataModel.GetInstance().ZhanDouLi / renKou * ciShu;
                }
                
                // Short results, including zero from truncation, are raised to 60.
                if (paiQianTime <= 60)
                {
                    paiQianTime = 60;
                }
                
                // A value of -1 from TimeGetter is treated as no time being available, and
                // starting is blocked since the countdown depends on a real start time.
                if (TimeGetter.Instance.Time == -1)
                {
                    paiQianButton.interactable = false;
                    paiQianTimeText.text = "请连接网络！！";
                }
                else
                {
                    paiQianButton.interactable = true;
                    // Because Update calls this every frame while idle, the stored duration
                    // follows the current selection up to the moment PaiQian is pressed.
                    PlayerDataModel.GetInstance().SetPaiQianTimes(paiQianTime);
                    paiQianTimeText.text = "派遣(耗时：" + TimeGetter.Instance.JiSuanTime(paiQianTime) + ")";
                }
                
            }
            else
            {
                paiQianButton.interactable = false;
                paiQianTimeText.text = "需要人口";
            }
        }
        
    }

    /// <summary>
    /// 改变文本与物资是否足够
    /// </summary>
    private void GetWuZi( long m ,long k)
    {
        // A zero cost hides its row and counts as covered. Otherwise the amount is shown through
        // humanReadableByteCount and turns red, clearing the flag, when it exceeds the stock in
        // PlayerDataModel; equal stock is enough.
        if(m == 0)
        {
            muCaiGO.SetActive(false);
            muCaiBool = true;
        }
        else
        {
            muCaiGO.SetActive(true);
            wuZi_MuCai_Text.text = PlayerDataModel.humanReadableByteCount(m);

            if (m > PlayerDataModel.GetInstance().MuCaiShuLiang)
            {
                wuZi_MuCai_Text.color = Color.red;
                muCaiBool = false;
            }
            else
            {
                wuZi_MuCai_Text.color = Color.white;
                muCaiBool = true;
            }
        }

        if (k == 0)
        {
            kuangShiGO.SetActive(false);
            kuangShiBool = true;
        }
        else
        {
            kuangShiGO.SetActive(true);
            wuZi_KuangShi_Text.text = PlayerDataModel.humanReadableByteCount(k);

            if (k > PlayerDataModel.GetInstance().KuangShiShuLiang)
            {
                wuZi_KuangShi_Text.color = Color.red;
                kuangShiBool = false;
            }
            else
            {
                wuZi_KuangShi_Text.color = Color.white;
                kuangShiBool = true;
            }
        }
        

        
    }

    //派遣经过的时间，派遣完成之后与战斗力有关

    //改变关卡后BOSS m
    private void GetBossHP(int n)
    {
        // n is the nanDu, so HpMax_JB needs an entry for each difficulty in use.
        bossHP = boss.HpMax_JB[n];
    }

    #region 派遣按钮

    public void PaiQian()
    {
        KaiShiPaiQian();
    }

    private void KaiShiPaiQian()
    {
        // The flags come from the latest SetWuZiAndText, which Update runs every frame, so they
        // reflect the current stock.
        if (muCaiBool && kuangShiBool)
        {
            // Count and costs are applied first, then the state becomes 1 so the selection buttons
            // lock.
            PlayerDataModel.GetInstance().AddZhaoMuCiShu(ciShu);//添加派遣次数
            PlayerDataModel.GetInstance().RemoveMuCai(wuZi_MuCai);
            PlayerDataModel.GetInstance().RemoveKuangShi(wuZi_KuangShi);
            xuanZeGuanKa.SetTiShi("派遣成功！",0.1f);
            PlayerDataModel.GetInstance().SetPaiQianZhuangTai(1);
            PanDuanZhuangTai();
            // Written before zhaoMuDaTing.KaiShiTimeSpan, which reads this same key to compute the
            // remaining seconds; swapping the two lines would count from the previous start.
            PlayerPrefs.SetString("Time_PaiQian_Key", TimeGetter.Instance.Time.ToString());
            zhaoMuDaTing.KaiShiTimeSpan();
        }
        else
        {
            xuanZeGuanKa.SetTiShi_01("物资不足!!",0.1f);
        }
    }
    #endregion

    #region 取消派遣按钮
    public void QuXiaoPaiQian()
    {
        // Only opens the confirmation; nothing changes until QueRenQuXiao.
        queRenTiShiGO.SetActive(true);

    }
    public void CloseQuXiaoUI()
    {
        queRenTiShiGO.SetActive(false);
    }
    public void QueRenQuXiao()
    {
        CloseQuXiaoUI();
        // Returns straight to state 0; the code here gives back no spent resources or added count.
        PlayerDataModel.GetInstance().SetPaiQianZhuangTai(0);
        PanDuanZhuangTai();
    }
    #endregion


    #region 派遣完成
    public void PaiQianWanCheng()
    {
        // guanKa squared times 3000 times ciShu, times 2400 for nanDu 1, computed in long because
        // of 3000L; e.g. guanKa 4 and ciShu 2 give 96000, or 230400000 at nanDu 1.
        long jingYan = Convert.ToInt64( guanKa * guanKa * 3000L * ciShu*(nanDu == 0 ? 1 : 2400) );
        diaoLuoEXP.GetComponent<JiangLiEXPandZS>().JiangLiExpShuLiang(jingYan);
        diaoLuoEXP.SetActive(true);
        if (guanKa == 49)
        {
            // Amount is ciShu times (nanDu + 1), e.g. ciShu 3 and nanDu 1 give 6.
            diaoLuoSiLiao.GetComponent<JiangLiEXPandZS>().JiangLiSiLiaoShuLiang(ciShu*(nanDu+1));
            diaoLuoSiLiao.SetActive(true);
        }
        else
        {
            switch (nanDu)
            {
                case 0:
                    // Each drop is shown with +ciShu, raised by LevelUP(ciShu) and tagged by its
                    // new level: 0 at level 1, 2 at or above LevelMax, otherwise 1.
                    // diaoLuoZhuangBei needs a slot for every drop.
                    for (int i = 0; i < boss.DiaoLuo00.Length; i++)
                    {
                        diaoLuoZhuangBei[i].SetActive(true);
                        diaoLuoZhuangBei[i].GetComponent<Image>().sprite = boss.DiaoLuo00[i].ZhuangBeiSprite;
                        diaoLuoZhuangBei[i].transform.Find("Name/Name_Text").GetComponent<Text>().text = boss.DiaoLuo00[i].ZhuangBeiName+"+"+ciShu;
                        boss.DiaoLuo00[i].LevelUP(ciShu);

                        if (boss.DiaoLuo00[i].Level == 1)
                        {
                            diaoLuoZhuangBei[i].GetComponent<ZhuangBeiXianShi>().SetXianShi(0);
                        }
                        else if(boss.DiaoLuo00[i].Level >= boss.DiaoLuo00[i].LevelMax)
                        {
                            diaoLuoZhuangBei[i].GetComponent<ZhuangBeiXianShi>().SetXianShi(2);
                        }
                        else
                        {
                            diaoLuoZhuangBei[i].GetComponent<ZhuangBeiXianShi>().SetXianShi(1);
                        }
                    }
                    break;
                
                case 1:
                    for (int i = 0; i < boss.DiaoLuo01.Length; i++)
                    {
                        diaoLuoZhuangBei[i].SetActive(true);
                        diaoLuoZhuangBei[i].GetComponent<Image>().sprite = boss.DiaoLuo01[i].ZhuangBeiSprite;
                        diaoLuoZhuangBei[i].transform.Find("Name/Name_Text").GetComponent<Text>().text =  boss.DiaoLuo01[i].ZhuangBeiName + "+" + ciShu;
                        boss.DiaoLuo01[i].LevelUP(ciShu);
                        if (boss.DiaoLuo01[i].Level == 1)
                        {
                            diaoLuoZhuangBei[i].GetComponent<ZhuangBeiXianShi>().SetXianShi(0);
                        }
                        else if (boss.DiaoLuo01[i].Level >= boss.DiaoLuo01[i].LevelMax)
                        {
                            diaoLuoZhuangBei[i].GetComponent<ZhuangBeiXianShi>().SetXianShi(2);
                        }
                        else
                        {
                            diaoLuoZhuangBei[i].GetComponent<ZhuangBeiXianShi>().SetXianShi(1);
                        }
                    }
                    break;

            }
            diaoLuoSiLiao.SetActive(false);
        }

        
        paiQianChengGongUI.SetActive(true);
        // The state resets at once, so a new PaiQian can be set up while the reward panel is still
        // shown.
        PlayerDataModel.GetInstance().SetPaiQianZhuangTai(0);
        PanDuanZhuangTai();
        // Invoke finds the method by name, so renaming ClosePaiQianWanCheng breaks the six-second
        // close.
        Invoke("ClosePaiQianWanCheng",6.0f);
    }

    public void ClosePaiQianWanCheng()
    {
        paiQianChengGongUI.SetActive(false);
        diaoLuoEXP.SetActive(false);
        // Checks guanKa as it is at close time; only slots 0 and 1 of diaoLuoZhuangBei are hidden
        // here.
        if(guanKa == 49)
        {
            diaoLuoSiLiaoGO.SetActive(false);
        }
        else
        {
            diaoLuoZhuangBei[0].SetActive(false);
            diaoLuoZhuangBei[1].SetActive(false);
        }
        
        
        
    }
    #endregion

    #region 改变UI状态

    private void PanDuanZhuangTai()
    {
        // Update calls this every frame, so the layout follows PaiQianZhuangTai however it
        // changes. States 1 and 2 lock the same selection buttons and differ in the hint text and
        // in which of quXiaoButton or shouHuoButton is shown.
        switch (PlayerDataModel.GetInstance().PaiQianZhuangTai)
        {
            //0没派遣，按钮可见（物资充足、人口充足）
            //1派遣中,按钮不可见（进度条，派遣中...）
            //2派遣完成,按钮可见（已完成派遣）
            case 0:
                xuanGuanButton_L.interactable = true;
                xuanGuanButton_R.interactable = true;
                xuanZeCiShuButton_L.interactable = true;
                xuanZeCiShuButton_R.interactable = true;
                xuanZeRenKouButton_L.interactable = true;
                xuanZeRenKouButton_R.interactable = true;
                xuanZeRenKouButton_L_01.interactable = true;
                xuanZeRenKouButton_R_01.interactable = true;
                button_NanDu00.interactable = true;
                button_NanDu01.interactable = true;
                wuZiGO.SetActive(true);
                tiShiGO.SetActive(false);
                paiQianButton.gameObject.SetActive(true);
                quXiaoButton.gameObject.SetActive(false);
                shouHuoButton.gameObject.SetActive(false);
                break;
            case 1:
                xuanGuanButton_L.interactable = false;
                xuanGuanButton_R.interactable = false;
                xuanZeCiShuButton_L.interactable = false;
                xuanZeCiShuButton_R.interactable = false;
                xuanZeRenKouButton_L.interactable = false;
                xuanZeRenKouButton_R.interactable = false;
                xuanZeRenKouButton_L_01.interactable = false;
                xuanZeRenKouButton_R_01.interactable = false;
                button_NanDu00.interactable = false;
                button_NanDu01.interactable = false;
                wuZiGO.SetActive(false);
                tiShiGO.SetActive(true);

                if(TimeGetter.Instance.Time == -1)
                {
                    tiShiText.text = "请连接网络！！";
                }
                else
                {
                    // ShiJianCha is refreshed by ZhaoMuDaTing's own Update while the state is 1.
                    tiShiText.text = "正在派遣中，请等待:"+TimeGetter.Instance.JiSuanTime(zhaoMuDaTing.ShiJianCha);
                }
                
                paiQianButton.gameObject.SetActive(false);
                quXiaoButton.gameObject.SetActive(true);
                shouHuoButton.gameObject.SetActive(false);
                break;
            case 2:
                xuanGuanButton_L.interactable = false;
                xuanGuanButton_R.interactable = false;
                xuanZeCiShuButton_L.interactable = false;
                xuanZeCiShuButton_R.interactable = false;
                xuanZeRenKouButton_L.interactable = false;
                xuanZeRenKouButton_R.interactable = false;
                xuanZeRenKouButton_L_01.interactable = false;
                xuanZeRenKouButton_R_01.interactable = false;
                button_NanDu00.interactable = false;
                button_NanDu01.interactable = false;
                wuZiGO.SetActive(false);
                tiShiGO.SetActive(true);
                tiShiText.text = "派遣完成！！";
                paiQianButton.gameObject.SetActive(false);
                quXiaoButton.gameObject.SetActive(false);
                shouHuoButton.gameObject.SetActive(true);
                break;
        }
    }
    #endregion

    // Use this for initialization
    void Start () {
        // Init must run before Update, whose PanDuanZhuangTai uses tiShiText and zhaoMuDaTing;
        // boss is set before SetWuZiAndText, which reads its drop lists.
        Init();
        guanKa = PlayerPrefs.GetInt("PaiQianGuanKa_Key", 1);
        nanDu = PlayerPrefs.GetInt("PaiQianNanDu_Key", 0);
        // renKou comes from the model, while the other selections come from PlayerPrefs with
        // defaults 1, 0 and 1.
        renKou = PlayerDataModel.GetInstance().RenKou_ZhaoMu;
        ciShu = PlayerPrefs.GetInt("PaiQianCiShu", 1);
        boss = BossPool.Instens.SuoYouBoss[guanKa - 1];
        SetWuZiAndText(nanDu);
    }

    private void Init()
    {
        xuanZeGuanKa = xuanZeGuanKaGO.GetComponent<XuanZeGuanKa>();
        zhaoMuDaTing = zhaoMuDaTingGO.GetComponent<ZhaoMuDaTing>();
        tiShiText = tiShiGO.transform.Find("Text").GetComponent<Text>();
    }


    // Update is called once per frame
    void Update () {
        // Recomputing every frame keeps costs, colours, time and buttons in step with stock and
        // state changed elsewhere.
        SetWuZiAndText(nanDu);
        PanDuanZhuangTai();
        PanDuanYanSe();
	}

    private void PanDuanYanSe()
    {
        // Greys the difficulty button not in use; any other nanDu value leaves both colours as
        // they were.
        if (nanDu == 0)
        {
            button_NanDu00.GetComponent<Image>().color = Color.white;
            button_NanDu01.GetComponent<Image>().color = Color.grey;
        }else if (nanDu == 1)
        {
            button_NanDu00.GetComponent<Image>().color = Color.grey;
            button_NanDu01.GetComponent<Image>().color = Color.white;
        }
    }
}
