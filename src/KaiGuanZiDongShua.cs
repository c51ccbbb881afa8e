/*
 * Turns a button into an on/off switch for one of two flags held by ShengMingShuDate, chosen by
 * sheZhiID. A click flips that flag through the singleton, then SetColor redraws the label and
 * sprite from the flag's new value, so the display follows the stored state rather than a local
 * copy.
 */
using UnityEngine.UI;
using UnityEngine;

public class KaiGuanZiDongShua : MonoBehaviour
{
    [SerializeField]
    private Sprite[] anNiuSprite;
    [SerializeField]
    private int sheZhiID;

    private Button ziDongButton;
    private Image buttonImage;
    private Text ziDongText;
    // Start is called before the first frame update
    private void Start()
    {
        ziDongButton = GetComponent<Button>();
        buttonImage = GetComponent<Image>();
        ziDongText = transform.Find("Text").GetComponent<Text>();
        // Matches the button to the flag's current value before any click.
        SetColor();
        ziDongButton.onClick.AddListener(SetZiDongShua);
    }

    private void SetZiDongShua()
    {
        switch (sheZhiID)
        {
            case 0:
                ShengMingShuDate.GetIntance().SetZiDongShua();
                break;
            case 1:
                ShengMingShuDate.GetIntance().SetZiDongJiangLi();
                break;
        }
        SetColor();
    }

    private void SetColor()
    {
        switch (sheZhiID)
        {
            case 0:
                if (ShengMingShuDate.GetIntance().IsZiDongShua)
                {
                    ziDongText.text = "通关后自动重刷：开";
                    buttonImage.sprite = anNiuSprite[0];
                }
                else
                {
                    ziDongText.text = "通关后自动重刷：关";
                    buttonImage.sprite = anNiuSprite[1];
                }
                break;
            case 1:
                if (ShengMingShuDate.GetIntance().IsZiDongJiangLi)
                {
                    ziDongText.text = "通关后自动开启额外奖励：开";
                    buttonImage.sprite = anNiuSprite[0];
                }
                else
                {
                    ziDongText.text = "通关后自动开启额外奖励：关";
                    buttonImage.sprite = anNiuSprite[1];
                }
                break;
        }
    }
}
