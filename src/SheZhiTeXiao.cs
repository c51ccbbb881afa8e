/*
 * Effects toggle that mirrors PlayerDataModel.IsTeXiao: 1 is shown as off with sprite 1, and 0 as
 * on with sprite 0. A click calls OpenTeXiao or CloseTeXiao and sets the label to the new state
 * without reading the flag back.
 */
using UnityEngine;
using UnityEngine.UI;

public class SheZhiTeXiao : MonoBehaviour
{

    public Sprite[] anNiuSprite;
    private Image anNiuImage;
    public Text anNiuText;

    // Use this for initialization
    void Start()
    {
        anNiuImage = gameObject.GetComponent<Image>();
        if (PlayerDataModel.GetInstance().IsTeXiao == 1)
        {
            anNiuText.text = "特效:关";
            anNiuImage.sprite = anNiuSprite[1];
        }
        else if (PlayerDataModel.GetInstance().IsTeXiao == 0)
        {
            anNiuText.text = "特效:开";
            anNiuImage.sprite = anNiuSprite[0];
        }
    }

    public void OnClick()
    {
        // Any value other than 0 or 1 makes the click do nothing; anNiuSprite needs at least two
        // entries.
        if (PlayerDataModel.GetInstance().IsTeXiao == 1)
        {
            PlayerDataModel.GetInstance().OpenTeXiao();
            anNiuText.text = "特效:开";
            anNiuImage.sprite = anNiuSprite[0];
        }
        else if (PlayerDataModel.GetInstance().IsTeXiao == 0)
        {
            PlayerDataModel.GetInstance().CloseTeXiao();
            anNiuText.text = "特效:关";
            anNiuImage.sprite = anNiuSprite[1];
        }
    }
}
