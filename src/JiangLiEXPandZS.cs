using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A reward pickup of the expedition's result: shows the amount of EXP or pet food it gives and
/// credits it.
/// </summary>
public class JiangLiEXPandZS : MonoBehaviour
{
    [SerializeField]
    private Text shuLiangText;

    public void JiangLiExpShuLiang(long exp)
    {
        PlayerDataModel.GetInstance().AddJingYan(exp);
        shuLiangText.text = PlayerDataModel.humanReadableByteCount(exp);
    }

    public void JiangLiSiLiaoShuLiang(int shuLiang)
    {
        PlayerDataModel.GetInstance().AddSiLiao(shuLiang);
        shuLiangText.text = shuLiang.ToString();
    }
}
