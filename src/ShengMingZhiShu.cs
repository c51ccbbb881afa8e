using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the tree's live, golden or withered state and switches it to withered once its time runs
/// out.
/// </summary>
public class ShengMingZhiShu : MonoBehaviour
{
    [SerializeField]
    private Image shuImage;
    //生命之树外形数组
    [SerializeField]
    private Sprite[] shuSprites;
    [SerializeField]
    private Text shengMingShuName;
    private Animator dongHua;

    private bool guoQi;
	void Awake ()
    {

    }

    private void Start()
    {
        // The Animator is fetched here before PlayDongHua runs, because Update can call
        // PlayDongHua again later; PlayDongHua fetches it itself when the panel calls it first.
        dongHua = gameObject.GetComponent<Animator>();
        PlayDongHua();
    }

    //播放动画
    public void PlayDongHua()
    {
        // The panel's OnEnable can call this before Start has run, so the Animator is fetched here
        // when it is still missing.
        if (dongHua == null)
            dongHua = gameObject.GetComponent<Animator>();
        // Sprite order is fixed: index 0 withered, 1 normal, 2 golden, so shuSprites needs at
        // least three entries.
        if (ShengMingShuDate.GetIntance().IsJiHuo)
        {
            dongHua.SetTrigger("JiHuo");
            guoQi = false;
            if (ShengMingShuDate.GetIntance().IsHuangJin)
            {
                shengMingShuName.text = "黄金生命之树";
                shuImage.sprite = shuSprites[2];
            }
            else
            {
                shengMingShuName.text = "生命之树";
                shuImage.sprite = shuSprites[1];
            }
           
        }
        else
        {
            dongHua.SetTrigger("KuWei");
            guoQi = true;
            shengMingShuName.text = "枯萎的生命之树";
            shuImage.sprite = shuSprites[0];
        }
    }
    //更新动画
    private void Update()
    {
        // guoQi makes the expiry notice fire once; after withering it stays true until PlayDongHua
        // runs again on an active tree.
        if(guoQi == false && ShengMingShuDate.GetIntance().IsGuoQi())
        {
            XuanZeGuanKa.Instens.SetTiShi_01("生命之树生命用尽已经枯萎，增益效果消失！！", 0f);
            PlayDongHua();
        }
    }
}
