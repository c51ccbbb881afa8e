/*
 * Styles this button by comparing PlayerDataModel's GuanKaLevel with guanKaID, then wires its
 * click to XuanZeGuanKa.Instens.OpenGuanKa. When guanKaID is above GuanKaLevel the button is
 * greyed and disabled. When they are equal it is green, enabled and shows the GuangXiao_Image
 * child. When guanKaID is lower its colour comes from the matching BossPool entry's TongGuan. All
 * of this runs once in Start, so later changes to GuanKaLevel are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class XuanGuanAnNiu:MonoBehaviour
{
    /// <summary>
    /// Set in the Inspector; when it is below GuanKaLevel it is also used as a 1-based index into
    /// SuoYouBoss, so it must then be at least 1.
    /// </summary>
    public int guanKaID;

    private Image anNiuImage;

    private Button anNiuButton;

    private Text anNiuText;

    private GameObject guangQuan;

    /// <summary>
    /// Inspector-assigned images recoloured with the button's state; a null entry would throw in
    /// the loops.
    /// </summary>
    [SerializeField] private Image[] dianImage;

    // Use this for initialization
    private void Start()
    {
        this.anNiuImage = this.gameObject.GetComponent<Image>();
        this.anNiuButton = this.gameObject.GetComponent<Button>();
        // Find needs children named exactly "Text" and "GuangXiao_Image", or GetComponent and
        // gameObject throw NullReferenceException.
        this.anNiuText = this.gameObject.transform.Find("Text").GetComponent<Text>();
        this.guangQuan = this.gameObject.transform.Find("GuangXiao_Image").gameObject;
        if (PlayerDataModel.GetInstance().GuanKaLevel < this.guanKaID)
        {
            this.guangQuan.SetActive(false);
            this.anNiuImage.color = Color.black;
            this.anNiuText.color = new Color(0.3f, 0.3f, 0.3f);
            for (int i = 0; i < dianImage.Length; i++)
            {
                this.dianImage[i].GetComponent<Image>().color = new Color(0.3f, 0.3f, 0.3f);
            }
            this.anNiuText.text = this.guanKaID.ToString();
            this.anNiuButton.interactable = false;
        }
        else if (PlayerDataModel.GetInstance().GuanKaLevel == this.guanKaID)
        {
            this.guangQuan.SetActive(true);
            this.anNiuImage.color = new Color(0f, 0.85f, 0f);
            this.anNiuText.color = Color.white;
            
            for (int i = 0; i < dianImage.Length; i++)
            {
                this.dianImage[i].GetComponent<Image>().color = new Color(0.3f, 1f, 0);
            }
            this.anNiuText.text = this.guanKaID.ToString();
            this.anNiuButton.interactable = true;
        }
        else if (PlayerDataModel.GetInstance().GuanKaLevel > this.guanKaID)
        {
            this.guangQuan.SetActive(false);
            
            // The index is guanKaID minus one, so guanKaID 3 reads SuoYouBoss[2].
            int tongGuan = BossPool.Instens.SuoYouBoss[this.guanKaID -1].TongGuan;
            // TongGuan 1 gives purple; 0 and every other value give the same red.
            switch (tongGuan)
            {
                case 0:
                    this.anNiuImage.color = new Color(0.8f, 0, 0);
                    this.anNiuText.color = Color.white;
                    break;
                case 1:
                    this.anNiuImage.color = new Color(0.74f, 0, 1);
                    this.anNiuText.color = Color.white;
                    break;
                default:
                    this.anNiuImage.color = new Color(0.8f, 0, 0);
                    this.anNiuText.color = Color.white;
                    break;
            }

            for (int i = 0; i < dianImage.Length; i++)
            {
                this.dianImage[i].GetComponent<Image>().color = Color.white;
            }
            
            this.anNiuText.text = this.guanKaID.ToString();
            this.anNiuButton.interactable = true;
        }

        // Added in every state, but a disabled button never raises onClick.
        this.anNiuButton.onClick.AddListener(this.OpenGuanKaYuLan);
    }

    private void OpenGuanKaYuLan()
    {
        XuanZeGuanKa.Instens.OpenGuanKa(this.guanKaID, 0);
    }
}
