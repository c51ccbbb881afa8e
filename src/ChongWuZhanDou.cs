/*
 * Reads the carried entry from ChongWuPool once, in Start. When one exists, it shows UIGO with
 * that entry's portrait, attribute sprite and level; otherwise it hides UIGO.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChongWuZhanDou : MonoBehaviour
{
    private ChongWuClass xieDaiChongWuClass;

    [SerializeField]
    private GameObject UIGO;
    [SerializeField]
    private Image touXiangImage;
    [SerializeField]
    private Image shuXingImage;
    [SerializeField]
    private Text chongWuLevelText;

    // Use this for initialization
    void Start()
    {
        xieDaiChongWuClass = ChongWuPool.Instens.XieDaiChongWu;
        // A null value means no entry is carried, so the whole panel stays hidden. The panel is
        // filled only once.
        if(xieDaiChongWuClass!=null)
        {
            UIGO.SetActive(true);
            touXiangImage.sprite = xieDaiChongWuClass.TouXiang;
            shuXingImage.sprite = xieDaiChongWuClass.ShuXingSprite;
            chongWuLevelText.text = "等级:" + xieDaiChongWuClass.Level;
        }
        else
        {
            UIGO.SetActive(false);
        }
    }
}
