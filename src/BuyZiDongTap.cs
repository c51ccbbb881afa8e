/*
 * Price button that buys JiQiTap time. A purchase is refused while JiQiTapTime is above 0;
 * otherwise PlayerDataModel.BuyJiQiTap charges jiaGe, and GameGUI reports success or a shortage.
 * Update recolours the price every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuyZiDongTap : MonoBehaviour
{
    [SerializeField] private Text buttonText;
    [SerializeField] private int jiaGe;
    /// <summary>
    /// 按钮按下购买记时机点击
    /// </summary>
    public void BuyJiQiTap()
    {
        if (PlayerDataModel.GetInstance().JiQiTapTime <= 0)
        {
            // The bool result picks the message, and GameGUI.JiQiTap is started only on true.
            if (PlayerDataModel.GetInstance().BuyJiQiTap(jiaGe))
            {
                GameGUI.instance.SetTiShi("购买成功!", 0f);
                GameGUI.instance.JiQiTap();
            }
            else
            {
                GameGUI.instance.SetTiShi_01("钻石不足！", 0f);
            }
        }
        else
        {
            GameGUI.instance.SetTiShi_01("自动点击未结束不能购买！", 0f);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        buttonText.text = jiaGe.ToString();
    }

    // Update is called once per frame
    void Update()
    {

        // Red while BaoShi is below the price, re-checked each frame so it follows spending
        // elsewhere.
        if (PlayerDataModel.GetInstance().BaoShi >= jiaGe)
        {
            buttonText.color = Color.white;
        }
        else
        {
            buttonText.color = Color.red;
        }
    }
}
