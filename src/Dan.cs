/*
 * One Dan on the Dan screen. It keeps an opened flag and a colour in ES2 under keys built by
 * JiaMi.Encrypt_New from danID, tints every image in danImage with that colour, and moves its
 * Animator between idle and opened states. ChongWuDanManager calls ZaDan to open it, which saves
 * the flag, plays the opening trigger and takes a random entry out of ChongWuPool's available
 * list. The manager calls ChongZhiDan at the daily reset, which clears the flag and rolls a new
 * colour. OnEnable loads before tinting and animating, so the visuals match saved data.
 */
using UnityEngine;
using UnityEngine.UI;

public class Dan : MonoBehaviour
{
    [SerializeField] private ChongWuDanManager chongWuDan;
    //宠物蛋Key和宠物蛋颜色Key
    private string chongWuDan_Key_New, danYanSe_Key_New;
    private const string danIV = "DAN12345";
    /// <summary>
    /// ToString("00") pads the ID, so 5 builds "ChongWuDan05_Key" before the key is derived.
    /// </summary>
    [SerializeField] private int danID;//宠物蛋ID
    [SerializeField] private Image[] danImage;//宠物蛋图片材质
    [SerializeField] private Animator animator;

    private bool isOpen;//是否打开
    //给外界查看钥匙数据用
    public bool IsOpen
    {
        get { return isOpen; }
    }

    private ChongWuClass chongWu;//抓到的宠物
    [SerializeField] private Image chongWuImage;//抓到的宠物图片
    //宠物蛋颜色
    private Color color = new Color();


    /// <summary>
    /// 点击扎蛋的时候的实际操作
    /// </summary>
    public void ZaDan()
    {
        //设置加密字段
        chongWuDan_Key_New = JiaMi.Encrypt_New("ChongWuDan" + danID.ToString("00") + "_Key", danIV);
        //设置为已打开
        isOpen = true;
        //保存
        ES2.Save(isOpen, chongWuDan_Key_New);
        //播放开蛋动画
        animator.SetTrigger("ZaKai");
        //随机一个宠物
        GetSuiJiChongWu();

    }


    /// <summary>
    /// Random.Range(0, Count) with ints picks an index from 0 to Count−1, so every available entry
    /// can be drawn; ZhuBuChengGong then marks it caught. The caller has to make sure the list is
    /// not empty.
    /// </summary>
    private void GetSuiJiChongWu()
    {
        //随机一个抓到的宠物
        chongWu = ChongWuPool.Instens.KeZhuaChongWu[UnityEngine.Random.Range(0, ChongWuPool.Instens.KeZhuaChongWu.Count)];
        //标记宠物为抓到
        ChongWuPool.Instens.ZhuBuChengGong(chongWu);
        //弹窗显示抓到的宠物名字
        XuanZeGuanKa.Instens.SetTiShi("恭喜获得" + chongWu.CWName, 0f);
        //设置抓到的宠物头像
        chongWuImage.sprite = chongWu.JingLingTu;
        //播放动画
        chongWuImage.gameObject.GetComponent<Animator>().SetTrigger("ZaKai");

    }

    /// <summary>
    /// 判断蛋是否打开刷新动画和状态
    /// </summary>
    private void IsZaKan()
    {
        //如果已经打开了刷新为已开状态
        if (isOpen)
        {

            animator.SetTrigger("YiKai");
        }
        //如果没有打开就播放待机动画
        else
        {

            animator.SetTrigger("DaiJi");
        }
    }


    //加载数据
    private void Load()
    {
        //创建Key
        chongWuDan_Key_New = JiaMi.Encrypt_New("ChongWuDan" + danID.ToString("00") + "_Key", danIV);
        // The colour has its own key, so it is stored and migrated independently of the opened
        // flag.
        danYanSe_Key_New = JiaMi.Encrypt_New("ChongWuDanYanSe" + danID.ToString("00") + "_Key", danIV);
        //判断本地是否有加密字段
        if (ES2.Exists(chongWuDan_Key_New))
        {
            isOpen = ES2.Load<bool>(chongWuDan_Key_New);
        }
        //如果没有判断是否有为加密字段
        else if (ES2.Exists("ChongWuDan" + danID.ToString("00") + "_Key"))
        {
            //设置已开状态
            isOpen = ES2.Load<bool>("ChongWuDan" + danID.ToString("00") + "_Key");
            //加密保存
            ES2.Save(isOpen, chongWuDan_Key_New);

            //删除老数据
            ES2.Delete("ChongWuDan" + danID.ToString("00") + "_Key");
        }
        //如果两个都没有，就是第一次打开，设置为未开启
        else
        {
            isOpen = false;
        }

        //加载宠物蛋颜色数据
        //判断本地是否有加密字段
        if (ES2.Exists(danYanSe_Key_New))
        {
            // A stored colour is reused unchanged; only ChongZhiDan rolls a new one.
            color = ES2.Load<Color>(danYanSe_Key_New);
        }
        //如果没有判断是否有为加密字段
        else if (ES2.Exists("ChongWuDanYanSe" + danID.ToString("00") + "_Key"))
        {
            //读取颜色
            color = ES2.Load<Color>("ChongWuDanYanSe" + danID.ToString("00") + "_Key");
            //加密保存
            ES2.Save(color, danYanSe_Key_New);

            //删除老数据
            ES2.Delete("ChongWuDanYanSe" + danID.ToString("00") + "_Key");
        }
        //如果两个都没有，就是第一次打开，设置为白色
        else
        {
            // With no saved colour the Dan stays untinted white until the next reset.
            color = Color.white;
        }
    }
    //对蛋蛋的皮肤进行设置
    private void SetColor()
    {
        for (int a = 0; a < danImage.Length; a++)
        {
            danImage[a].color = color;
        }
    }

    /// <summary>
    /// 充值蛋（每天刷新一次）
    /// </summary>
    public void ChongZhiDan()
    {
        //创建刷新加密字段
        chongWuDan_Key_New = JiaMi.Encrypt_New("ChongWuDan" + danID.ToString("00") + "_Key", danIV);
        danYanSe_Key_New = JiaMi.Encrypt_New("ChongWuDanYanSe" + danID.ToString("00") + "_Key", danIV);

        isOpen = false;
        ES2.Save(isOpen, chongWuDan_Key_New);
        // Each channel is drawn from 0 to 1 and alpha is 1, so the tint is opaque. It is saved at
        // once so later loads show the same colour.
        color = new Color(UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 1f), UnityEngine.Random.Range(0, 1f));
        ES2.Save(color, danYanSe_Key_New);
        // Applied right away, since OnEnable would otherwise only apply it the next time the
        // object is enabled.
        SetColor();
        //刷新动画
        DongHua();

    }

    //播放动画
    private void DongHua()
    {
        if (isOpen)
        {

            animator.SetTrigger("YiKai");

        }
        else
        {
            animator.SetTrigger("DaiJi");
        }
    }



    void OnEnable()
    {
        // Load must run first, because SetColor and DongHua read the color and isOpen it fills in.
        Load();
        SetColor();

        DongHua();
    }
}
