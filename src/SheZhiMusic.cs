/*
 * Sound toggle button that mirrors MusicManager's IsJingYin: 1 shows the off label with sprite 1,
 * and 0 shows the on label with sprite 0. A click calls HuiFuMusic or JingYinMusic and sets the
 * label to the new state directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class SheZhiMusic : MonoBehaviour {

    public Sprite[] anNiuSprite;
    private Image anNiuImage;
    public Text anNiuText;

	// Use this for initialization
	void Start ()
    {
        Init();
        // Any value other than 0 or 1 leaves the label and sprite as set in the scene.
        if(MusicManager.instance.IsJingYin == 1)
        {
            anNiuText.text = "声音:关";
            anNiuImage.sprite = anNiuSprite[1];
        }
        else if(MusicManager.instance.IsJingYin == 0)
        {
            anNiuText.text = "声音:开";
            anNiuImage.sprite = anNiuSprite[0];
        }
	}

    private void Init()
    {
        anNiuImage = gameObject.GetComponent<Image>();
    }

    public void OnClick()
    {
        if (MusicManager.instance.IsJingYin == 1)
        {
            MusicManager.instance.HuiFuMusic();
            anNiuText.text = "声音:开";
            anNiuImage.sprite = anNiuSprite[0];
        }
        else if (MusicManager.instance.IsJingYin == 0)
        {
            MusicManager.instance.JingYinMusic();
            anNiuText.text = "声音:关";
            anNiuImage.sprite = anNiuSprite[1];
        }
    }
}
