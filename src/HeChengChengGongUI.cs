/*
 * Plays the synthesis-success panel. HeChengChengGong fills in the pet and the inheritance rate
 * and starts the animation. An animation keyframe calls BoFangWanBi to mark playback finished, and
 * CloseJieMian either skips or closes depending on that flag.
 */
using UnityEngine;
using UnityEngine.UI;
public class HeChengChengGongUI : MonoBehaviour 
{
    [SerializeField]private Text jiChengText;
    [SerializeField]private Text nameText;
    [SerializeField]private Image chongWuImage;
    [SerializeField]private Image chongWuShuXingImage;
    [SerializeField]private Animator dongHua;
    private bool dongHuaIsOver;
    /// <summary>
    /// 合成成功，让动画播放
    /// </summary>
    /// <param name="chongWu"></param>
    /// <param name="jiChengLv"></param>
    public void HeChengChengGong(ChongWuClass_GaoJi chongWu,float jiChengLv)
    {
        
        nameText.text = chongWu.CWName;
        chongWuShuXingImage.sprite = chongWu.ShuXingSprite;
        chongWuImage.sprite = chongWu.JingLingTu;
        // jiChengLv is a fraction, so 0.1234 is shown as "12.34%".
        jiChengText.text = "继承率:" + (jiChengLv*100).ToString("0.00") + "%";
        // The flag is reset for each new playback, so a close during it skips instead of hiding.
        dongHuaIsOver = false;
        dongHua.SetTrigger("KaiShi");
    }
    /// <summary>
    /// 动画关键帧
    /// </summary>
    public void BoFangWanBi()
    {
        
        dongHuaIsOver = true;

    }
    /// <summary>
    /// 关闭界面
    /// </summary>
    public void CloseJieMian()
    {
        // The first close while the animation runs fires the skip trigger and sets the flag, so a
        // second close hides the panel.
        if(dongHuaIsOver)
        {
            gameObject.SetActive(false);
        }
        else
        {
            dongHuaIsOver = true;
            dongHua.SetTrigger("TiaoGuo");
        }
        
    }
}
