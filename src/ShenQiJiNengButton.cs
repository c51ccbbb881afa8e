/*
 * Marks one ShenQi skill as locked or unlocked and opens its description popup on click. Each time
 * the object is enabled, it finds the child "JieSuo_Text", its Button and the ShenQi at index
 * shenQiId - 1 in ZhuangBeiPool, then sets the lock text. Update rereads the level every frame, so
 * the text follows level-ups. jiNengID 1, 2 and 3 unlock at levels 1, 5 and 10.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShenQiJiNengButton : MonoBehaviour {

    private ShenQi shenQi;
    public int shenQiId;
    public int jiNengID;
    //当前神器等级
    private int shenQiLevel;
    //解锁文本
    private GameObject jieSuoTextGO;

    public string jiNengName;
    public Sprite jiNengSprite;
    public string jiNengMiaoShu;
    public int jieSuoTiaoJian;

    private Button myButton;

    private void OnEnable()
    {
        Init();
        GetShenQiLevel();
        IsJieSuo();
        // OnEnable runs each time the object is enabled, so the listener is removed before it is
        // added again.
        myButton.onClick.RemoveListener(OpenTiShi);
        myButton.onClick.AddListener(OpenTiShi);
    }
    private void Init()
    {
        jieSuoTextGO = gameObject.transform.Find("JieSuo_Text").gameObject;
        myButton = gameObject.GetComponent<Button>();
        // shenQiId counts from 1, so ID 1 reads element 0, and an ID of 0 would index -1 and
        // throw.
        shenQi = ZhuangBeiPool.Instens.ShenQi[shenQiId - 1];
    }
    //得到神器等级
    private void GetShenQiLevel()
    {
        shenQiLevel = shenQi.ShenQiLevel;
    }
    //判断文字是否解锁
    private void IsJieSuo()
    {
        switch (jiNengID)
        {
            case 1:
                if(shenQiLevel >=1)
                {
                    jieSuoTextGO.SetActive(false);
                }
                else
                {
                    jieSuoTextGO.SetActive(true);
                }
                break;
            case 2:
                if (shenQiLevel >= 5)
                {
                    jieSuoTextGO.SetActive(false);
                }
                else
                {
                    jieSuoTextGO.SetActive(true);
                }
                break;
            case 3:
                if (shenQiLevel >= 10)
                {
                    jieSuoTextGO.SetActive(false);
                }
                else
                {
                    jieSuoTextGO.SetActive(true);
                }
                break;
            // Any other jiNengID leaves the lock text's active state as it was.
            default:
                break;
        }
    }
    //开启技能解锁说明
    public void OpenTiShi()
    {
        // jieSuoTiaoJian is passed through unchanged and is not tied to the levels that IsJieSuo
        // checks.
        XuanZeGuanKa.Instens.OpenShenQiTiShi(jiNengSprite, jiNengName, jiNengMiaoShu, jieSuoTiaoJian);
    }
    private void CloseTiShi()
    {

    }

    private void Update()
    {
        GetShenQiLevel();
        IsJieSuo();
    }
}
