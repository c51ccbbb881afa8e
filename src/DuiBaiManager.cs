/*
 * Drives an overlay made of a background image, a character image, a name label and a text box,
 * found under fixed child paths, plus two Animators that fire named triggers. A caller opens it
 * with DuiBaiChuXian, which pauses the game through Time.timeScale. It then either swaps only the
 * text with DuiBaiQieHuan or swaps the speaker with DuiBaiHuanJiao, and closes it with
 * DuiBaiXiaoShi, which resumes time. Init runs from Start, so these public methods need Start to
 * have run first, or the cached references are still null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DuiBaiManager : MonoBehaviour
{

    private Animator duiBai_JiaoSe_Animator;
    private Animator duiBai_Kuang_Animator;

    private Image beiJing_Image;
    private Image jiaoSe_Image;
    private Text nameText;
    private Text duiHuaText;

    public bool isTake;
    public bool isOver;

    public Button nextButton;

    int a = 1;

    private void Start()
    {
        Init();
    }


    void Init()
    {
        isOver = false;
        // The character Animator sits on this object and the text box Animator on the NeiRong
        // child. Every child path here must exist, or Find returns null and GetComponent throws.
        duiBai_JiaoSe_Animator = gameObject.GetComponent<Animator>();
        duiBai_Kuang_Animator = gameObject.transform.Find("NeiRong").GetComponent<Animator>();

        jiaoSe_Image = gameObject.transform.Find("JiaoSe_Image").GetComponent<Image>();
        beiJing_Image = gameObject.transform.Find("BeiJing_Image").GetComponent<Image>();
        nameText = gameObject.transform.Find("NeiRong/Name_DuiBai/Name_Text").GetComponent<Text>();
        duiHuaText = gameObject.transform.Find("NeiRong/Kuang_DuiBai/DuiBai_Text").GetComponent<Text>();
        nextButton = gameObject.transform.Find("NeiRong/Button_Next").GetComponent<Button>();
    }

    // 对白开始时要做的事
    public void DuiBaiChuXian(Sprite beiJing, Sprite jiaoSe, string name, string neiRong)
    {
        // Time is paused before anything else, so the delayed speaker swap later depends on which
        // wait branch is taken.
        setTimeScale(true);
        SetImage_BeiJing(beiJing);
        SetImage_JiaoSe(jiaoSe);
        SetName(name);
        SetDuiBai(neiRong);

        DongHua_JiaoSe_ChuXian();
        DongHua_WenBenKuang_ChuXian();
    }

    // 换人说话的动画
    public void DuiBaiHuanJiao(Sprite jiaoSeImage, string jiaoSeName, string neiRong)
    {
        DongHua_JiaoSe_HuanJiao();
        DongHua_WenBenKuang_HuanJiao();
        // The triggers fire now, but the new sprite, name and text are applied 0.25 seconds later.
        // The background is left unchanged.
        StartCoroutine(WaitAndPrint(0.25F, jiaoSeImage, jiaoSeName, neiRong));
    }

    public void DuiBaiQieHuan(string neiRong)
    {
        // Unlike a speaker swap, the new text is shown at once with no delay.
        DongHua_WenBenKuang_QieHuan();
        SetDuiBai(neiRong);
    }

    // 对白结束时要做的事
    public void DuiBaiXiaoShi()
    {
        DongHua_JiaoSe_XiaoShi();
        DongHua_WenBenKuang_XiaoShi();
        // Time is set back to 1, not to whatever scale was in use before the overlay opened.
        setTimeScale(false);
    }



    void DongHua_JiaoSe_ChuXian()
    {
        duiBai_JiaoSe_Animator.SetTrigger("JiaoSe_ChuXian");
    }

    void DongHua_JiaoSe_HuanJiao()
    {
        duiBai_JiaoSe_Animator.SetTrigger("JiaoSe_HuanJiao");
    }

    void DongHua_JiaoSe_XiaoShi()
    {
        duiBai_JiaoSe_Animator.SetTrigger("JiaoSe_XiaoShi");
    }

    void DongHua_WenBenKuang_ChuXian()
    {
        duiBai_Kuang_Animator.SetTrigger("WenBen_ChuXian");
    }

    void DongHua_WenBenKuang_QieHuan()
    {
        duiBai_Kuang_Animator.SetTrigger("WenBen_QieHuan");
    }

    void DongHua_WenBenKuang_HuanJiao()
    {
        duiBai_Kuang_Animator.SetTrigger("WenBen_HuanJiao");
    }
    void DongHua_WenBenKuang_XiaoShi()
    {
        duiBai_Kuang_Animator.SetTrigger("WenBen_XiaoShi");
    }

    void SetName(string name)
    {
        nameText.text = name;
    }

    void SetDuiBai(string neiRong)
    {
        duiHuaText.text = neiRong;
    }

    public void SetImage_JiaoSe(Sprite jiaoSe)
    {
        jiaoSe_Image.sprite = jiaoSe;
    }

    void SetImage_BeiJing(Sprite beiJing)
    {
        beiJing_Image.sprite = beiJing;
    }

    /// <summary>
    /// Waits waitTime and then applies the speaker's sprite, name and text. With isTake set, it
    /// polls Time.realtimeSinceStartup each frame, which keeps advancing while timeScale is 0.
    /// WaitForSeconds counts scaled time, so on the other branch the wait only ends once time runs
    /// again.
    /// </summary>
    IEnumerator WaitAndPrint(float waitTime, Sprite jiaoSeImage, string jiaoSeName, string neiRong)
    {
        // 播放对白时会影响总的游戏时间
        if (isTake)
        {
            // 计时时间 = 游戏开始时间 + 等待时间
            float start = Time.realtimeSinceStartup;
            // 语法 等待的时间 = 计时时间 - 实际过去的时间
            while (Time.realtimeSinceStartup < start + waitTime)
            {
                yield return null;
            }

        }
        else
        {
            yield return new WaitForSeconds(waitTime);
        }
        SetImage_JiaoSe(jiaoSeImage);
        SetName(jiaoSeName);
        SetDuiBai(neiRong);
    }

    public void setTimeScale(bool isZanTing)
    {
        if (isZanTing)
        {
            // At 0, Time.deltaTime is 0 and scaled waits stop until DuiBaiXiaoShi sets the scale
            // back to 1.
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }

    }
}
