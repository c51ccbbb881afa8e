/*
 * Shows one skin's details in a shared panel, in one of three modes: buy (SetBuyContent), view or
 * equip (SetContent), and locked (WeiJieSuo). Each mode hides every buy button, sets the texts and
 * sprite, and stores the caller's ID in xuanZeID. The skin buttons read xuanZeID to decide whose
 * frame stays visible and whose equip listener may act. Init finds child objects by path in Start,
 * so the mode methods rely on Start having run first.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuZhuangManager : MonoBehaviour {
    /// <summary>
    /// 英雄名称文本
    /// </summary>
    private Text heroName_Text;
    /// <summary>
    /// 皮肤名称文本
    /// </summary>
    private Text name_Text;
    /// <summary>
    /// 内容文本
    /// </summary>
    private Text neiRong_Text;
    /// <summary>
    /// 皮肤图像
    /// </summary>
    private Image fuZhuang_Image;

    /// <summary>
    /// 不同按钮
    /// </summary>
    [SerializeField]
    private Button[] buyButtonShuZu;
    /// <summary>
    /// 按钮
    /// </summary>
    private Button zhuangBeiButton;
    /// <summary>
    /// 按钮文本
    /// </summary>
    private Text button_Text;
    /// <summary>
    /// 已装备GO
    /// </summary>
    public GameObject yiZhuangBeiGO;

    /// <summary>
    /// 选择ID
    /// </summary>
    public int xuanZeID;

    private bool isBuy;
    private bool isEquip;

    void Start()
    {
        Init();
    }
    private void Init()
    {
        // Paths are relative to this panel; if a child is missing, Find returns null and the
        // GetComponent call throws.
        heroName_Text = gameObject.transform.Find("Hero_Name/Text").GetComponent<Text>();
        name_Text = gameObject.transform.Find("NeiRong/Name_Text").GetComponent<Text>();
        neiRong_Text = gameObject.transform.Find("NeiRong/NeiRong_Text").GetComponent<Text>();
        fuZhuang_Image = gameObject.transform.Find("ZB_JiaoSe").GetComponent<Image>();
        zhuangBeiButton = gameObject.transform.Find("Button_ZhuangBei").GetComponent<Button>();
    }

    /// <summary>
    /// 设置皮肤内容方法（购买）
    /// </summary>
    /// <param name="name"></param>
    /// <param name="neiRong"></param>
    /// <param name="image"></param>
    public void SetBuyContent(string heroName, string name, string neiRong, Sprite image, int jiaGe, int ID, int buttonID)
    {
        isBuy = false;

        // Hides every buy button first, so none left from a previously shown skin stays visible.
        for (int i = 0; i < buyButtonShuZu.Length; i++)
        {
            buyButtonShuZu[i].gameObject.SetActive(false);
        }
        // buttonID is 1-based: for example, buttonID 2 shows buyButtonShuZu[1]. Both 0 and a value
        // above the array length are out of range.
        buyButtonShuZu[buttonID - 1].gameObject.SetActive(true);
        zhuangBeiButton.gameObject.SetActive(false);
        yiZhuangBeiGO.SetActive(false);

        heroName_Text.text = heroName;
        name_Text.text = name;
        neiRong_Text.text = neiRong;
        // Looked up on each call because the price label belongs to whichever buy button was just
        // shown.
        button_Text = buyButtonShuZu[buttonID - 1].gameObject.transform.Find("ZB_JiaGe/Text").GetComponent<Text>();
        button_Text.text = jiaGe.ToString();
        fuZhuang_Image.sprite = image;
        // Resets to white because WeiJieSuo tints the same image black; without this, a locked
        // silhouette would carry over to the next skin shown.
        fuZhuang_Image.color = Color.white;
        xuanZeID = ID;
    }
    /// <summary>
    /// 设置皮肤内容方法（查看）
    /// </summary>
    /// <param name="name"></param>
    /// <param name="neiRong"></param>
    /// <param name="image"></param>
    public void SetContent(string heroName, string name, string neiRong, Sprite image, int ID, bool zhuangBei)
    {
        for (int i = 0; i < buyButtonShuZu.Length; i++)
        {
            buyButtonShuZu[i].gameObject.SetActive(false);
        }

        heroName_Text.text = heroName;
        name_Text.text = name;
        neiRong_Text.text = neiRong;
        fuZhuang_Image.sprite = image;
        fuZhuang_Image.color = Color.white;
        xuanZeID = ID;

        // Equipped skins show the badge instead of the equip button; unequipped ones show the
        // button, whose listener the skin button wires.
        if (zhuangBei)
        {
            yiZhuangBeiGO.SetActive(true);
            zhuangBeiButton.gameObject.SetActive(false);
        }
        else
        {
            yiZhuangBeiGO.SetActive(false);
            zhuangBeiButton.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// 设置皮肤内容方法（未解锁）
    /// </summary>
    /// <param name="image"></param>
    public void WeiJieSuo(Sprite image, int ID)
    {
        isBuy = false;

        for (int i = 0; i < buyButtonShuZu.Length; i++)
        {
            buyButtonShuZu[i].gameObject.SetActive(false);
        }

        zhuangBeiButton.gameObject.SetActive(false);
        yiZhuangBeiGO.SetActive(false);

        heroName_Text.text = "???";
        name_Text.text = "???";
        neiRong_Text.text = "未解锁";
        fuZhuang_Image.sprite = image;
        // Black multiplies the sprite down to a silhouette that keeps its outline.
        fuZhuang_Image.color = Color.black;
        xuanZeID = ID;
    }
}
