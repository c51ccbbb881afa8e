/*
 * Drives a nickname-setup screen. On start it fills niChengText with a random nickname, wires the
 * confirm and reroll buttons, and shows the frame that matches the stored PlayerXingBie. The
 * reroll button just calls SuiJiName again. Confirm passes niChengString to
 * PlayerData.SetPlayerName: it loads the "Level_00" scene when that returns true, and otherwise
 * asks chuangJian to show a warning. Update keeps the confirm button enabled only while
 * niChengString is non-empty, so it depends on Start having set the string first.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class SheZhiNiCheng : MonoBehaviour {

    [SerializeField]
    private ChuangJianPlayer chuangJian;
    [SerializeField]
    private Button button;

    [SerializeField]
    private Button suiJiButton;

    //名字2
    private string[] playerName01 = new string[] {"珠光宝气","国色天香","金枝玉叶","窈窕淑女","倾国倾城","花容月貌","红颜知己","小家碧玉","出水芙蓉","风华绝代","钟灵毓秀","衣冠楚楚","秀色可餐","沉鱼落雁","尽善尽美","梨花带雨","温文尔雅","文过饰非","亭亭玉立","香草美人",
                                                  "姹紫嫣红","花枝招展","眉清目秀","秀外慧中","风姿绰约","闭月羞花","冰清玉洁","环肥燕瘦","明眸皓齿","千娇百媚","语笑嫣然","婀娜多姿","红粉佳人","人淡如菊","楚楚动人","小鸟依人","我见犹怜","眉目如画","天生丽质","如花似玉",
                                                  "二八佳人","一笑千金","绝代佳人","才子佳人","人见人爱","冰雪聪明","花信年华","巧笑倩兮","螓首蛾眉","城北徐公","冰肌玉骨","一表人才","肤如凝脂","美目盼兮","天生尤物","娇艳欲滴","袅袅婷婷","七尺男儿","风度翩翩","博古通今",
                                                  "浓眉大眼","风流才子","舍己为人","相貌堂堂","足智多谋","铁骨铮铮","堂堂正正","收放自如","才貌双全","英俊潇洒","风流潇洒","冷酷无情","翩翩少年","清新俊逸","气宇不凡","逸群之才","仪表堂堂","彪形大汉","血性男儿","高大威猛",
                                                  "英英玉立","英勇好斗","风华月貌","武艺高强","面冷心硬","正义之士","品貌非凡","俊美无涛","才貌双绝","翩翩年少","探扇浅笑","貌若处子","淡定优雅","古雕刻画","似水涟漪"};
    //名字1
    private string[] playerName02 = new string[] { "渣渣辉","咕田了","尘幺淳","孔乙己","韩老六","老孙头","光头墙","阿仔","阿豪","熊猫人","诸葛小妹","二郎神","旺财","威霸天","小美","佩奇","馆长","蘑菇头","咸鱼",
                                                  "路虎哥","渣渣刀","渣渣仙","蛋炒饭","孙行者","泡泡","老咸鱼","闲人","滔滔","黑恶势力","太空翼","樱木","柯南","萨斯凯","拉努拖","二排长","胡九","三毛","乔巴","小吉",
                                                  "无丁势力", "安卓势力"};

    [SerializeField]
    private GameObject[] xuanKuang;

    [SerializeField]
    private Text niChengText;

    /// <summary>
    /// Holds the current generated nickname. It stays null until SuiJiName runs, and Update reads
    /// its Length every frame.
    /// </summary>
    string niChengString;

    void Start ()
    {
        // Must run in Start so that niChengString is set before the first Update, which would
        // throw on a null string.
        SuiJiName();
        button.onClick.AddListener(PanDuan);
        suiJiButton.onClick.AddListener(SuiJiName);
        XuanKuang();
    }
    private void SuiJiName()
    {                               
        // The int overload of Random.Range excludes the maximum, so each index runs from 0 to
        // Length - 1. Picking index 0 in both arrays gives "珠光宝气的渣渣辉", which is never empty, so
        // the confirm button stays enabled.
        niChengString =playerName01[UnityEngine.Random.Range(0, playerName01.Length )]+ "的" + playerName02[UnityEngine.Random.Range(0, playerName02.Length )];
        niChengText.text = niChengString;
    }
    private void PanDuan()
    {
        if(PlayerData.GetInstance().SetPlayerName(niChengString))
        {
            // Loads by scene name, so the build must include a scene called "Level_00".
            Application.LoadLevel("Level_00");
        }
        else
        {
            chuangJian.SetTiShi_01("昵称中不能带有空格！！！", 0f);
        }
        
    }
    //设置性别
    public void SetXingBie(int xingBie)
    {
        // xingBie must be a valid XingBie value from 0 to 2, matching the three xuanKuang frames.
        PlayerData.GetInstance().SetXingBie(xingBie);
        XuanKuang(); 
    }

    private void XuanKuang()
    {
        // The three frames are toggled independently. Exactly one is active for the values 0, 1
        // and 2, and none for any other value, and xuanKuang needs at least three elements.
        if((int)(PlayerData.GetInstance().PlayerXingBie) == 0)
        {
            xuanKuang[0].SetActive(true);
        }
        else
        {
            xuanKuang[0].SetActive(false);
        }
        if ((int)(PlayerData.GetInstance().PlayerXingBie) == 1)
        {
            xuanKuang[1].SetActive(true);
        }
        else
        {
            xuanKuang[1].SetActive(false);
        }
        if ((int)(PlayerData.GetInstance().PlayerXingBie) == 2)
        {
            xuanKuang[2].SetActive(true);
        }
        else
        {
            xuanKuang[2].SetActive(false);
        }
    }

    private void Update()
    {
        if(niChengString.Length>0)
        {
            button.interactable = true;
        }
        else
        {
            button.interactable = false;
        }
    }
}
