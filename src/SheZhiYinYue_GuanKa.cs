/*
 * Sound toggle mirroring XuanZeGuanKa.Instens.IsJingYin, where 1 shows the off label with sprite 1
 * and 0 shows the on label with sprite 0. A click calls OpenBGM when the flag is 1 and CloseBGM
 * when it is 0, then sets the label directly.
 */
using UnityEngine;
using UnityEngine.UI;


public class SheZhiYinYue_GuanKa : MonoBehaviour
{

    public Sprite[] anNiuSprite;
    private Image anNiuImage;
    public Text anNiuText;

    // Use this for initialization
    void Start()
    {
        anNiuImage = gameObject.GetComponent<Image>();
        if (XuanZeGuanKa.Instens.IsJingYin == 1)
        {
            anNiuText.text = "声音:关";
            anNiuImage.sprite = anNiuSprite[1];
        }
        else if (XuanZeGuanKa.Instens.IsJingYin == 0)
        {
            anNiuText.text = "声音:开";
            anNiuImage.sprite = anNiuSprite[0];
        }
    }

    public void OnClick()
    {
        // Any value other than 0 or 1 makes the click do nothing.
        if (XuanZeGuanKa.Instens.IsJingYin == 1)
        {
            XuanZeGuanKa.Instens.OpenBGM();
            anNiuText.text = "声音:开";
            anNiuImage.sprite = anNiuSprite[0];
        }
        else if (XuanZeGuanKa.Instens.IsJingYin == 0)
        {
            XuanZeGuanKa.Instens.CloseBGM();
            anNiuText.text = "声音:关";
            anNiuImage.sprite = anNiuSprite[1];
        }
    }
}
