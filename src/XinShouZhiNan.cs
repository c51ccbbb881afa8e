/*
 * Shows a paged guide, where each page has an icon and a text. yeShu is 1-based and kept between 1
 * and the number of icons. The page label is built from iconSprite.Length, so neiRongString needs
 * at least that many entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class XinShouZhiNan : MonoBehaviour
{

    public Image iconImage;
    public Sprite[] iconSprite;
    public Text neiRongText;
    public string[] neiRongString;
    public Text yeMianText;

    private int yeShu = 1;

    private void SetText()
    {
        iconImage.sprite = iconSprite[yeShu - 1];
        neiRongText.text = neiRongString[yeShu-1];
        yeMianText.text = yeShu + "/" + iconSprite.Length;
    }


    public void AddYeMian()
    {
        yeShu++;
        // Clamps at the last page. For example, with 4 icons, page 4 plus one goes back to 4.
        if (yeShu>=iconSprite.Length)
        {
            yeShu = iconSprite.Length;
        }
        SetText();
    }

    public void JianYeMian()
    {
        yeShu--;
        // Clamps at page 1, so pressing back on the first page redraws it unchanged.
        if (yeShu <= 1)
        {
            yeShu = 1;
        }
        SetText();
    }


    // Use this for initialization
    void Start()
    {
        SetText();
    }
}
