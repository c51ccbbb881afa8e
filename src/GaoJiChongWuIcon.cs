/*
 * Shows one pet from the pool's synthesis list as a clickable icon. Start looks the pet up by the
 * inspector-set index, then fills in its portrait, level, attribute and rarity-tinted frame, and
 * sends clicks to the manager's synthesis panel. GetXinXi is public so the manager can redraw
 * icons after a pet changes.
 */
using UnityEngine;
using UnityEngine.UI;
public class GaoJiChongWuIcon : MonoBehaviour 
{
    [SerializeField]private int chongWuID;
    [SerializeField]private Image chongWuTouXiangImage;
    [SerializeField]private Text chongWuLevelText;
    [SerializeField]private GameObject chongWuLevelGO;
    [SerializeField]private GameObject jinJieXingGO;
    [SerializeField]private Image shuXingImage;
    private Image kuangZiXiYouDu;
    private ChongWuClass_GaoJi chongWu;
    [SerializeField]private HeChengManager heChengManager;
    private Button myButton;
    private void Start() 
    {
        kuangZiXiYouDu = GetComponent<Image>();
        // Start must run before GetXinXi is called from outside, or chongWu is still null.
        chongWu = ChongWuPool.Instens.HeChengChongWu[chongWuID];
        myButton = GetComponent<Button>();
        GetXinXi();

        myButton.onClick.AddListener(OnClick);
    }
    private void OnClick()
    {
        heChengManager.OpenHeChengUI(chongWu);
    }
    public void GetXinXi()
    {
        chongWuTouXiangImage.sprite = chongWu.TouXiang;
        if(chongWu.JinJie >0)
        {
            chongWuLevelGO.SetActive(true);
            // The max label needs both the last evolution stage (the last index of the name array)
            // and the top level.
            if(chongWu.JinHua == chongWu.ChongWuName.Length-1 && chongWu.Level == chongWu.LevelMax)
            {
                chongWuLevelText.text = "满级";
            }
            else
            {
                chongWuLevelText.text = "等级:" + chongWu.Level;
            }
        }
        else
        {
            chongWuLevelGO.SetActive(false);
        }
        jinJieXingGO.SetActive(chongWu.JinJie == 10);
        shuXingImage.sprite = chongWu.ShuXingSprite;
        kuangZiXiYouDu.color = XuanZeGuanKa.Instens.XiYouColor(chongWu.XiYouDu);
    }
    // Update is called once per frame
    void Update () 
    {
		
	}
}
