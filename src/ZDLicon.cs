/*
 * Chooses the sprite of one Image from the icon array by how many characters the player's
 * ZhanDouLi has when written out as text, once when the component starts.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZDLicon : MonoBehaviour {

    [SerializeField]private Image image;
    [SerializeField]private Sprite[] icon;

	// Use this for initialization
	void Start () {
        PanDuanIcon();
	}
	
	// Update is called once per frame
	void Update () {
	}

    private void PanDuanIcon()
    {
        // Only the length of the decimal text matters: 12345 gives 5, which the ladder below maps
        // to icon[3]; lengths 3 through 10 map to icon[length - 2].
        int zdl = PlayerDataModel.GetInstance().ZhanDouLi.ToString().Length;

        if (zdl < 3)
        {
            image.sprite = icon[0];
        }
        else if (zdl >= 3 && zdl < 4)
        {
            image.sprite = icon[1];
        }
        else if (zdl >= 4 && zdl < 5)
        {
            image.sprite = icon[2];
        }
        else if (zdl >= 5 && zdl < 6)
        {
            image.sprite = icon[3];
        }
        else if (zdl >= 6 && zdl < 7)
        {
            image.sprite = icon[4];
        }
        else if (zdl >= 7 && zdl < 8)
        {
            image.sprite = icon[5];
        }
        else if (zdl >= 8 && zdl < 9)
        {
            image.sprite = icon[6];
        }
        else if (zdl >= 9 && zdl < 10)
        {
            image.sprite = icon[7];
        }
        else if (zdl >= 10 && zdl < 11)
        {
            image.sprite = icon[8];
        }
        else if(zdl >= 11)
        {
            // Lengths of 11 or more share icon[9], so the array needs at least ten entries.
            image.sprite = icon[9];
        }

    }
}
