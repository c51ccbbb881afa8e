/*
 * Shows one equipment entry as a button and reports it to a ZhuangBeiManager when clicked. On each
 * enable it reads the item from ZhuangBeiPool by heroID and the one-based baoWuID, then sets the
 * level text, its colour and the icon tint; each frame it hides its own selection marker once the
 * manager's xuanZeID differs from baoWuID.
 */
using UnityEngine;
using UnityEngine.UI;

public class ZhuangBeiAnNiu : MonoBehaviour {

    private ZhuangBeiManager zhuangBeiManager;
    [SerializeField]private GameObject zhuangBeiGO;


    /// <summary>
    /// Picks Hero01ZhuangBei through Hero06ZhuangBei for 1 to 6; any other value leaves the fields
    /// read in GetLevel unchanged.
    /// </summary>
    [SerializeField]private int heroID;   //1戴高乐； 2玄玄； 3格芬获； 4武藤静； 5马克； 6小柴
    [SerializeField]private int baoWuID;
    /// <summary>
    /// diaoLuoGuan and nanDu are not read here except to be passed through to GengXinText.
    /// </summary>
    [SerializeField]private int diaoLuoGuan;
    [SerializeField]private int nanDu;

    private string zhuangBeiName;
    private int level;
    private int levelMax;
    private GameObject levelGO;
    private bool isMax;
    private Image iconImage;
    private Sprite zhuangBeiSprite;
    private string neiRong;
    private Button myButton;
    private GameObject xuanZeGO;


    private Text levelText, nameText, neiRongText;



    void OnEnable()
    {
        // Order matters: Init finds the children, GetLevel fills level and levelMax, and only then
        // can the colour and text be set from them.
        Init();
        GetLevel();
        GetTextColor();
        GengXinLevel();
        // Level 0 hides the level row and draws the sprite black at half alpha; any other level
        // shows it untinted.
        if (level == 0)
        {
            levelGO.SetActive(false);
            iconImage.sprite = zhuangBeiSprite;
            iconImage.color = new Color(0, 0, 0, 0.5f);
        }
        else
        {
            levelGO.SetActive(true);
            iconImage.sprite = zhuangBeiSprite;
            iconImage.color = new Color(1, 1, 1, 1f);
        }

        // The listener is added on every OnEnable, so the earlier ones are removed first and each
        // click calls OnClick once.
        myButton.onClick.RemoveAllListeners();
        myButton.onClick.AddListener(() =>
        {
            OnClick();
        });
    }


    private void GetTextColor()
    {
        // At or above levelMax the text turns red and isMax is set, e.g. 5 of 5; 4 of 5 stays
        // green.
        if(level >= levelMax)
        {
            levelText.color = Color.red;
            isMax = true;
        }
        else
        {
            levelText.color = Color.green;
            isMax = false;
        }
    }

    //获取此装备等级
    private void GetLevel()
    {
        switch (heroID)
        {
            case 1:
                // Every case copies the same five values, differing only in which pool list is
                // indexed with baoWuID - 1.
                ZhuangBei 戴高乐装备 = ZhuangBeiPool.Instens.Hero01ZhuangBei[baoWuID - 1];
                level = 戴高乐装备.Level;
                levelMax = 戴高乐装备.LevelMax;
                zhuangBeiName = 戴高乐装备.ZhuangBeiName;
                neiRong = 戴高乐装备.NeiRong();
                zhuangBeiSprite = 戴高乐装备.ZhuangBeiSprite;
                break;
            case 2:
                ZhuangBei 玄玄装备 = ZhuangBeiPool.Instens.Hero02ZhuangBei[baoWuID - 1];
                level = 玄玄装备.Level;
                levelMax = 玄玄装备.LevelMax;
                zhuangBeiName = 玄玄装备.ZhuangBeiName;
                neiRong = 玄玄装备.NeiRong();
                zhuangBeiSprite = 玄玄装备.ZhuangBeiSprite;
                break;
            case 3:
                ZhuangBei 格芬获装备 = ZhuangBeiPool.Instens.Hero03ZhuangBei[baoWuID - 1];
                level = 格芬获装备.Level;
                levelMax = 格芬获装备.LevelMax;
                zhuangBeiName = 格芬获装备.ZhuangBeiName;
                neiRong = 格芬获装备.NeiRong();
                zhuangBeiSprite = 格芬获装备.ZhuangBeiSprite;
                break;
            case 4:
                ZhuangBei 武藤静装备 = ZhuangBeiPool.Instens.Hero04ZhuangBei[baoWuID - 1];
                level = 武藤静装备.Level;
                levelMax = 武藤静装备.LevelMax;
                zhuangBeiName = 武藤静装备.ZhuangBeiName;
                neiRong = 武藤静装备.NeiRong();
                zhuangBeiSprite = 武藤静装备.ZhuangBeiSprite;
                break;
            case 5:
                ZhuangBei 马克装备 = ZhuangBeiPool.Instens.Hero05ZhuangBei[baoWuID - 1];
                level = 马克装备.Level;
                levelMax = 马克装备.LevelMax;
                zhuangBeiName = 马克装备.ZhuangBeiName;
                neiRong = 马克装备.NeiRong();
                zhuangBeiSprite = 马克装备.ZhuangBeiSprite;
                break;
            case 6:
                ZhuangBei 小柴装备 = ZhuangBeiPool.Instens.Hero06ZhuangBei[baoWuID - 1];
                level = 小柴装备.Level;
                levelMax = 小柴装备.LevelMax;
                zhuangBeiName = 小柴装备.ZhuangBeiName;
                neiRong = 小柴装备.NeiRong();
                zhuangBeiSprite = 小柴装备.ZhuangBeiSprite;
                break;
        }
    }
    
    private void Init()
    {
        
        // Expects children at Level/Text, Image, Level and XuanZe, plus a Button on the same
        // object.
        levelText = this.gameObject.transform.Find("Level/Text").GetComponent<Text>();

        iconImage = this.gameObject.transform.Find("Image").GetComponent<Image>();
        myButton = this.gameObject.GetComponent<Button>();
        levelGO = this.gameObject.transform.Find("Level").gameObject;
        xuanZeGO = this.gameObject.transform.Find("XuanZe").gameObject;
        zhuangBeiManager = zhuangBeiGO.GetComponent<ZhuangBeiManager>();
    }



    private void GengXinLevel()
    {
        // For example, level 3 of 10 reads 等级:3/10.
        levelText.text = "等级:" + level.ToString() + "/" + levelMax.ToString();
    }


    private void OnClick()
    {
        // At level 0 only a placeholder title and text are sent, so the item's details stay hidden
        // until it has a level.
        if (level == 0)
        {
            zhuangBeiManager.GengXinText(heroID, "????", "??????",baoWuID, diaoLuoGuan,nanDu);
        }
        else
        {
            zhuangBeiManager.GengXinText(heroID, zhuangBeiName+" (等级上限:" + levelMax + ")", neiRong,baoWuID, diaoLuoGuan, nanDu);
        }
        // The marker stays on until Update sees zhuangBeiManager.xuanZeID pointing at another
        // baoWuID.
        xuanZeGO.SetActive(true);
    }


    // Update is called once per frame
    void Update () {
        if (zhuangBeiManager.xuanZeID != baoWuID)
        {
            xuanZeGO.SetActive(false);
        }
    }
}
