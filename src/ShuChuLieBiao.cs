using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Output ranking panel. The values and row order are rebuilt every time the panel is enabled.
/// </summary>
public class ShuChuLieBiao : MonoBehaviour
{
    public Text tapText;
    public Text hero01Text;
    public Text hero02Text;
    public Text hero03Text;
    public Text hero04Text;
    public Text hero05Text;
    public Text hero06Text;

    private long tapShuChu;
    private long hero01ShuChu;
    private long hero02ShuChu;
    private long hero03ShuChu;
    private long hero04ShuChu;
    private long hero05ShuChu;
    private long hero06ShuChu;

    public GameObject tapShuChuGO;
    public GameObject hero01ShuChuGO;
    public GameObject hero02ShuChuGO;
    public GameObject hero03ShuChuGO;
    public GameObject hero04ShuChuGO;
    public GameObject hero05ShuChuGO;
    public GameObject hero06ShuChuGO;

    public GameObject fuJiGO;

    private List<long> shuChuList = new List<long>();
    private List<GameObject> shuChuGOList = new List<GameObject>();

    // Start is called before the first frame update
    void Start()
    {
        
    }

		/// <summary>
		/// 设置当前输出榜UI面板。
		/// </summary>
    public void SetText()
		{
        tapShuChu = PlayerDataModel.GetInstance().tapShuChu;
        hero01ShuChu = PlayerDataModel.GetInstance().hero01ShuChu;
        hero02ShuChu = PlayerDataModel.GetInstance().hero02ShuChu;
        hero03ShuChu = PlayerDataModel.GetInstance().hero03ShuChu;
        hero04ShuChu = PlayerDataModel.GetInstance().hero04ShuChu;
        hero05ShuChu = PlayerDataModel.GetInstance().hero05ShuChu;
        hero06ShuChu = PlayerDataModel.GetInstance().hero06ShuChu;

        tapText.text = "点击输出：" + PlayerDataModel.humanReadableByteCount(tapShuChu);
        hero01Text.text = "战士输出：" + PlayerDataModel.humanReadableByteCount(hero01ShuChu);
        hero02Text.text = "牧师输出：" + PlayerDataModel.humanReadableByteCount(hero02ShuChu);
        hero03Text.text = "弓手输出：" + PlayerDataModel.humanReadableByteCount(hero03ShuChu);
        hero04Text.text = "格斗输出：" + PlayerDataModel.humanReadableByteCount(hero04ShuChu);
        hero05Text.text = "骑士输出：" + PlayerDataModel.humanReadableByteCount(hero05ShuChu);
        hero06Text.text = "法师输出：" + PlayerDataModel.humanReadableByteCount(hero06ShuChu);


        // Cleared first so repeated enables don't stack old entries.
        shuChuList.Clear();
        shuChuGOList.Clear();

        // Both lists must be filled in the same order, because a value and its row are paired only
        // by position.
        shuChuList.Add(tapShuChu);
        shuChuList.Add(hero01ShuChu);
        shuChuList.Add(hero02ShuChu);
        shuChuList.Add(hero03ShuChu);
        shuChuList.Add(hero04ShuChu);
        shuChuList.Add(hero05ShuChu);
        shuChuList.Add(hero06ShuChu);

        shuChuGOList.Add(tapShuChuGO);
        shuChuGOList.Add(hero01ShuChuGO);
        shuChuGOList.Add(hero02ShuChuGO);
        shuChuGOList.Add(hero03ShuChuGO);
        shuChuGOList.Add(hero04ShuChuGO);
        shuChuGOList.Add(hero05ShuChuGO);
        shuChuGOList.Add(hero06ShuChuGO);

        // Selection sort: each pass takes the largest remaining value and moves its row to sibling
        // i + 1, leaving index 0 untouched. Because the comparison is strict and zuiDaShuChu starts at 0,
        // ties and all-zero remainders pick the earliest entry. With tap 5, warrior 9 and the rest
        // 0, the warrior lands at 1, tap at 2, then the others in list order.
        for(int i = 0; i < 7; i++)
        {
            long zuiDaShuChu = 0;
            int pos = 0;
            for (int j = 0; j < shuChuList.Count; j++)
            {
                if(shuChuList[j] > zuiDaShuChu)
                {
                    zuiDaShuChu = shuChuList[j];
                    pos = j;
                }
            }
            shuChuGOList[pos].transform.SetSiblingIndex(i + 1);
            shuChuList.RemoveAt(pos);
            shuChuGOList.RemoveAt(pos);
        }
    }
    /// <summary>
    /// Refreshed on every enable, so the panel reflects current totals each time it opens.
    /// </summary>
    private void OnEnable()
    {
        SetText();
    }
    // Update is called once per frame
    void Update()
    {

    }
}
