/*
 * Shows the remaining ad count every frame. At zero or below it uses the second sprite and red
 * text, otherwise the first sprite and yellow text, so iconSprites needs at least two entries.
 */
using UnityEngine;
using UnityEngine.UI;

public class GGCiShuXianShi : MonoBehaviour {
    [SerializeField]
    private Text text;

    [SerializeField]
    private Image iconImage;

    [SerializeField]
    private Sprite[] iconSprites;

	// Use this for initialization
	void Start () {
        if (GuangGaoCiShu.GetIntance().GetGuangGaoShengYu() <= 0)
        {
            iconImage.sprite = iconSprites[1];
            text.color = Color.red;
        }
        else
        {
            iconImage.sprite = iconSprites[0];
            text.color = Color.yellow;
        }
	}
	
	// Update is called once per frame
	void Update () {
        // Start is called again on every frame so the icon and colour keep up when the count runs
        // out or resets.
        text.text = GuangGaoCiShu.GetIntance().GetGuangGaoShengYu().ToString();
        //次数用完或重置后，图标和颜色也跟着变
        Start();
    }
}
