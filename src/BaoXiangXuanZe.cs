/*
 * One chest button on the chest screen. It keeps an opened flag in ES2 under a key built by
 * JiaMi.Encrypt_New from the chest ID, and it swaps its sprite and button state to match. Clicking
 * shows its selection frame and reports baoXiangID to BaoZangManager, which opens the chest
 * through OpenBaoXiang. The daily reset comes back through ChongZhiBaoXiang. OnEnable loads the
 * flag before refreshing the view, so what is shown follows the stored data.
 */
using UnityEngine;
using UnityEngine.UI;

public class BaoXiangXuanZe : MonoBehaviour
{
    /// <summary>
    /// Derived save key; it is recomputed before every read or write that uses it.
    /// </summary>
    private string baoXiangKey_New;
    private const string baoXiangMiMa = "PKJHRFBH";

    [SerializeField] private BaoZangManager baoZangManager;
    [SerializeField] private GameObject xuanZeKuangGO;
    [SerializeField] private Image baoXiangImage;
    /// <summary>
    /// BaoZangManager uses this as an index into its chest array, so it must match this chest's
    /// position there; ToString("00") pads it, so 3 builds "BaoXiang03_Key".
    /// </summary>
    [SerializeField] int baoXiangID;
    [SerializeField] private Button myButton;

    [SerializeField] private int needYaoShi;
    //是否打开了宝箱
    private bool isOpen;


    //给外界查看钥匙数据用
    public bool IsOpen
    {
        get { return isOpen; }
    }
    public int NeedYaoShi
    {
        get { return needYaoShi; }
    }

    //点击宝箱时保存点击的ID到管理类
    public void OnClick()
    {
        xuanZeKuangGO.SetActive(true);
        baoZangManager.BaoXiangXuanZe(baoXiangID);
    }

    //其他宝箱的关闭
    public void CloseXuanZeKuang()
    {
        xuanZeKuangGO.SetActive(false);
    }


    //打开宝箱
    public void OpenBaoXiang()
    {
        //设置加密字段
        baoXiangKey_New = JiaMi.Encrypt_New("BaoXiang" + baoXiangID.ToString("00") + "_Key", baoXiangMiMa);
        //设置为已打开
        isOpen = true;
        //保存
        ES2.Save(isOpen, baoXiangKey_New);
        //刷新打开状态
        ShiFoDaKai();
    }

    //判断是否打开
    private void ShiFoDaKai()
    {
        //如果打开了
        if (isOpen)
        {
            //按钮失效
            myButton.interactable = false;
            // An opened chest also closes its selection frame, since it can no longer be chosen.
            xuanZeKuangGO.SetActive(false);
            // Resources.Load finds sprites by path, so the BaoXiang folder must sit under a
            // Resources directory.
            baoXiangImage.sprite = Resources.Load<Sprite>("BaoXiang/BaoXiang_01");
        }
        //如果没有打开
        else
        {
            myButton.interactable = true;
            baoXiangImage.sprite = Resources.Load<Sprite>("BaoXiang/BaoXiang_00");
        }
    }

    //加载数据
    private void Load()
    {
        //设置加密字段
        baoXiangKey_New = JiaMi.Encrypt_New("BaoXiang" + baoXiangID.ToString("00") + "_Key", baoXiangMiMa);
        //判断本地是否有加密字段
        if (ES2.Exists(baoXiangKey_New))
        {
            isOpen = ES2.Load<bool>(baoXiangKey_New);
        }
        //如果没有判断是否有为加密字段
        else if (ES2.Exists("BaoXiang" + baoXiangID.ToString("00") + "_Key"))
        {
            //设置已开状态
            isOpen = ES2.Load<bool>("BaoXiang" + baoXiangID.ToString("00") + "_Key");
            //加密保存
            ES2.Save(isOpen, baoXiangKey_New);

            //删除老数据
            ES2.Delete("BaoXiang" + baoXiangID.ToString("00") + "_Key");
        }
        //如果两个都没有，就是第一次打开，设置为未开启
        else
        {
            // With neither key present the chest counts as unopened, and nothing is written until
            // it is opened or reset.
            isOpen = false;
        }
    }

    private void OnEnable()
    {
        //加载数据
        Load();
        //刷新是否已经开启
        ShiFoDaKai();
        //添加点击事件监听（先移除上次添加的，避免重复）
        myButton.onClick.RemoveListener(OnClick);
        myButton.onClick.AddListener(OnClick);
    }

    //每日刷新
    public void ChongZhiBaoXiang()
    {
        //设置加密字段
        baoXiangKey_New = JiaMi.Encrypt_New("BaoXiang" + baoXiangID.ToString("00") + "_Key", baoXiangMiMa);
        //已开启状态设置为false
        isOpen = false;
        //加密保存
        ES2.Save(isOpen, baoXiangKey_New);
        //刷新图片
        ShiFoDaKai();
    }
}
