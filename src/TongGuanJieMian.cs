/*
 * Shows the level-clear reward panel. OpenJiangLi looks up the Boss for the loaded level and
 * decides whether this is a first clear. It then records the clear, unlocks the next level when
 * the top level was beaten, and pays the first-clear diamonds. Finally it rolls each offered
 * ZhuangBei against the drop rate and fills the three texts. CloseJiangLi only hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 通关奖励界面：掉落、通关时间、关卡进度
/// </summary>
public class TongGuanJieMian : MonoBehaviour
{
    [SerializeField]
    private Text timeText;
    [SerializeField]
    private Text jinDuText;
    [SerializeField]
    private Text diaoLuoText;
    // 首次通关奖励的钻石
    [SerializeField]
    private int shouTongZuanShi = 10;

    public void OpenJiangLi(ZhuangBei[] diaoLuo, float diaoLuoLv, float time)
    {
        gameObject.SetActive(true);
        PlayerDataModel player = PlayerDataModel.GetInstance();
        // LoadLevel_Int is 1-based, so level 1 reads index 0 of SuoYouBoss.
        Boss boss = BossPool.Instens.SuoYouBoss[player.LoadLevel_Int - 1];

        // 首通：普通难度打通当前最高关，或第一次通关精英难度
        bool shouTong = boss.NanDu == 0 ? player.LoadLevel_Int == player.GuanKaLevel : boss.TongGuan == 0;
        // 记录通关的难度
        boss.SetTongGuanNanDu();
        // 打通当前最高关，开启下一关
        if (boss.NanDu == 0 && player.LoadLevel_Int == player.GuanKaLevel)
        {
            // Raising GuanKaLevel here is why shouTong is worked out first. For example, clearing
            // level 5 with GuanKaLevel 5 sets it to 6, and the progress text shows 5/49.
            player.SetLevel(player.GuanKaLevel + 1);
        }
        if (shouTong)
        {
            player.AddZuanShi(shouTongZuanShi);
        }

        // 每件装备按掉落率判定，掉落的装备升1级
        diaoLuoText.text = "掉落:";
        bool youDiaoLuo = false;
        for (int i = 0; i < diaoLuo.Length; i++)
        {
            // Unity's float Random.Range includes both ends, so a rate of 1 always drops.
            if (Random.Range(0f, 1f) <= diaoLuoLv)
            {
                // The item is levelled before its text is built, so the panel shows the new level.
                diaoLuo[i].LevelUP(1);
                diaoLuoText.text += " " + diaoLuo[i].ZhuangBeiName + "(等级" + diaoLuo[i].Level + ")";
                youDiaoLuo = true;
            }
        }
        if (!youDiaoLuo)
        {
            diaoLuoText.text += " 无";
        }

        // The best time shown is the entry for the difficulty just played.
        timeText.text = "通关时间:" + time.ToString("0.00") + "秒 最速:" + boss.ZuiSuTongGuan[boss.NanDu].ToString("0.00") + "秒";
        jinDuText.text = "通关进度:" + (player.GuanKaLevel - 1) + "/49" + (shouTong ? " 首通钻石+" + shouTongZuanShi : "");
    }

    public void CloseJiangLi()
    {
        gameObject.SetActive(false);
    }
}
