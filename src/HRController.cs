/*
 * Runs a 30-second timing minigame. While the round is running, each left click grades the
 * HRSlider pointer against the HRHotRect zone. The grade updates a success meter and a three-heart
 * count, plays feedback animations and moves the zone. The meter (chongWuHP, kept within
 * 0..chongWuHP_Max) and the hearts are reset by Init, which also copies the speed and width limits
 * into the slider and the zone. The round ends through chongWuManager.TimeOver(1) when time runs
 * out, or TimeOver(0) when no hearts are left.
 */
using UnityEngine;
using UnityEngine.UI;

public class HRController : MonoBehaviour
{
    private enum Score
    {
        Miss, Good, Great, Perfect
    }

    /// <summary>
    /// Round length in seconds. ShowScore also uses it as the Perfect meter gain, so changing it
    /// changes both.
    /// </summary>
    private const float time_Max = 30;
    private float time_DangQian;

    [SerializeField]
    private Text time_Text;
    [SerializeField]
    private Text jieGuoText;

    [SerializeField]
    private Animator biaoQingAnimation;
    [SerializeField]
    private Image biaoQingImage;
    [SerializeField]
    private Sprite[] biaoQing_Xi;
    [SerializeField]
    private Sprite[] biaoQing_Lu;
    [SerializeField]
    private Sprite[] biaoQing_Ai;
    [SerializeField]
    private Sprite[] biaoQing_Le;
    [SerializeField]
    private Animator chongWuDongHua;

    [SerializeField]
    private int chongWuHP_Max;//宠物满HP；
    /// <summary>
    /// Hearts remaining, kept within 0..3 by AddChongWuXin and reset to 3 by Init.
    /// </summary>
    [SerializeField]
    private int chongWuXin = 3;
    private int chongWuHP;//宠物的HP；
    [SerializeField]
    private Image[] chongWuXin_Image;//宠物的心；
    [SerializeField]
    private Sprite[] chongWuXin_Sprite;//宠物心的背景

    [SerializeField]
    private Image chengGongJiLv_Tiao;
    [SerializeField]
    private Text chengGongJiLvText;

    [SerializeField]
    private HRHotRect hotRect;
    /// <summary>
    /// Gates click grading, and Update clears it once the timer reaches time_Max.
    /// </summary>
    public bool isStart = true;

    [SerializeField]
    private HRSlider slider;

    private RectTransform rect;

    [SerializeField]
    private ChongWuManager chongWuManager;

    [SerializeField]
    private Animator TeXiao_01_An;

    /// <summary>
    /// Init copies these into the slider, which turns a speed into a sweep time of 1/speed seconds.
    /// </summary>
    [SerializeField]
    private float minSliderSpeed;
    [SerializeField]
    private float maxSliderSpeed;

    [SerializeField]
    private float minHotRectWidth;
    [SerializeField]
    private float maxHotRectWidth;

    public int ChongWuHp
    {
        get
        {
            return chongWuHP;
        }
    }

    public void SetChongWuHP_Max(int hpMax)
    {
        this.chongWuHP_Max = hpMax;
    }

    /// <summary>
    /// Truncated percentage of the meter: 45 out of 60 gives 75.
    /// </summary>
    public int ChengGongLv()
    {
        return (int)(((float)chongWuHP / (float)chongWuHP_Max) * 100);
    }

    /// <summary>
    /// Only stores the limits; they reach the slider on the next Init call.
    /// </summary>
    public void SetSpeed(float min, float max)
    {
        this.minSliderSpeed = min;
        this.maxSliderSpeed = max;
    }

    /// <summary>
    /// Stored here and applied to the zone by the next Init call, as with SetSpeed.
    /// </summary>
    public void SetHotRect(float min, float max)
    {
        this.minHotRectWidth = min;
        this.maxHotRectWidth = max;
    }

    private void Awake()
    {
        Init();
    }

    public void Init()
    {
        time_DangQian = 0;
        chongWuHP = 0;
        chongWuXin = 3;
        time_Text.text = time_Max.ToString();
        slider.Init();
        isStart = true;
        slider.MinSpeed = minSliderSpeed;
        slider.MaxSpeed = maxSliderSpeed;

        hotRect.MinWidth = minHotRectWidth;
        hotRect.MaxWidth = maxHotRectWidth;

        // With three hearts, SetChongWuXin triggers no break animation.
        SetChengGongJiLvTiao();
        SetChongWuXin();
    }

    private void Update()
    {
        if (isStart && Input.GetMouseButtonDown(0))
        {
            ShowScore(GetScore());
        }

        // The timer keeps counting after the round stops. Once it is clamped at time_Max, this
        // branch and its TimeOver(1) call repeat every frame until Init resets the timer.
        time_DangQian += Time.deltaTime;
        if (time_DangQian >= time_Max)
        {
            time_DangQian = time_Max;
            isStart = false;
            slider.ZhiZhenMove = false;

            chongWuManager.TimeOver(1);
        }
        // Whole seconds left, truncated: 12.7 remaining shows 12.
        time_Text.text = ((int)(time_Max - time_DangQian)).ToString();

    }

    /// <summary>
    /// Grades by distance from the zone centre as a fraction of the zone width. For a zone 0.4..0.6
    /// (centre 0.5, size 0.2), Perfect is 0.48..0.52, Great is 0.44..0.56, Good is 0.40..0.60, and
    /// anything else is a Miss.
    /// </summary>
    private Score GetScore()
    {
        float center = (hotRect.MinPosition + hotRect.MaxPosition) / 2;
        float size = hotRect.MaxPosition - hotRect.MinPosition;

        if (slider.Position >= center - size * 0.1f && slider.Position <= center + size * 0.1f)
        {
            return Score.Perfect;
        }
        else if (slider.Position >= center - size * 0.3f && slider.Position <= center + size * 0.3f)
        {
            return Score.Great;
        }
        else if (slider.Position >= center - size * 0.5f && slider.Position <= center + size * 0.5f)
        {
            return Score.Good;
        }
        else
        {
            return Score.Miss;
        }
    }

    /// <summary>
    /// Meter gains are 10, 20 and 30 (time_Max) times ZhuaBuNengLi for Good, Great and Perfect,
    /// truncated to int. A Miss costs 30 points and one heart.
    /// </summary>
    private void ShowScore(Score score)
    {
        switch (score)
        {
            case Score.Good:
                BQ_Xi();
                chongWuManager.HenHao();
                AddChengGongJiLv((int)(10 * ShengMingShuDate.GetIntance().ZhuaBuNengLi));
                jieGuoText.text = "好！";
                jieGuoText.color = Color.green;
                jieGuoText.GetComponent<Animator>().SetTrigger("WenZiDongHua");
                chongWuDongHua.SetTrigger("ChongWu_KaiXin");
                TeXiao_01_An.SetTrigger("TX_ShanGuang");
                break;
            case Score.Great:
                BQ_Xi();
                chongWuManager.HenHao();
                AddChengGongJiLv((int)(20 * ShengMingShuDate.GetIntance().ZhuaBuNengLi));
                jieGuoText.text = "很棒！";
                jieGuoText.color = Color.green;
                jieGuoText.GetComponent<Animator>().SetTrigger("WenZiDongHua");
                chongWuDongHua.SetTrigger("ChongWu_KaiXin");
                TeXiao_01_An.SetTrigger("TX_ShanGuang");
                break;
            case Score.Perfect:
                BQ_Le();
                chongWuManager.HenBang();
                AddChengGongJiLv((int)(time_Max * ShengMingShuDate.GetIntance().ZhuaBuNengLi));
                jieGuoText.text = "完美！";
                jieGuoText.color = Color.yellow;
                jieGuoText.GetComponent<Animator>().SetTrigger("WenZiDongHua");
                chongWuDongHua.SetTrigger("ChongWu_KaiXin");
                TeXiao_01_An.SetTrigger("TX_ShanGuang");
                break;
            default:
                // The integer overload excludes the upper bound, so this picks 0 or 1 with even
                // odds.
                if (UnityEngine.Random.Range(0, 2) == 1)
                {
                    BQ_Ai();
                }
                else
                {
                    BQ_Lu();
                }
                chongWuManager.DiuShi();

                AddChengGongJiLv(-30);
                AddChongWuXin(-1);
                jieGuoText.text = "丢失！";
                jieGuoText.color = Color.red;
                jieGuoText.GetComponent<Animator>().SetTrigger("WenZiDongHua");
                chongWuDongHua.SetTrigger("ChongWu_NanGuo");
                break;
        }

        // The zone jumps to a new random place after every graded click, hits and misses alike.
        hotRect.RePosition(slider.Position);
    }

    /// <summary>
    /// Each BQ method shows a random sprite from its array and replays the expression animation, so
    /// the array must not be empty.
    /// </summary>
    public void BQ_Xi()
    {
        biaoQingImage.sprite = biaoQing_Xi[UnityEngine.Random.Range(0, biaoQing_Xi.Length)];
        biaoQingAnimation.SetTrigger("BoFangBQ");
    }

    public void BQ_Lu()
    {
        biaoQingImage.sprite = biaoQing_Lu[UnityEngine.Random.Range(0, biaoQing_Lu.Length)];
        biaoQingAnimation.SetTrigger("BoFangBQ");
    }

    public void BQ_Ai()
    {
        biaoQingImage.sprite = biaoQing_Ai[UnityEngine.Random.Range(0, biaoQing_Ai.Length)];
        biaoQingAnimation.SetTrigger("BoFangBQ");
    }

    public void BQ_Le()
    {
        biaoQingImage.sprite = biaoQing_Le[UnityEngine.Random.Range(0, biaoQing_Le.Length)];
        biaoQingAnimation.SetTrigger("BoFangBQ");
    }

    /// <summary>
    /// The bar fill is the meter fraction, and the label is that fraction as a truncated percent:
    /// 0.756 shows 75%.
    /// </summary>
    private void SetChengGongJiLvTiao()
    {
        chengGongJiLv_Tiao.fillAmount = (float)chongWuHP / (float)chongWuHP_Max;
        chengGongJiLvText.text = (int)(((float)chongWuHP / (float)chongWuHP_Max) * 100) + "%";
    }

    /// <summary>
    /// Sprite 1 marks a full heart and sprite 0 an empty one, with hearts filled from the left.
    /// Reaching zero hearts ends the round through TimeOver(0).
    /// </summary>
    private void SetChongWuXin()
    {
        switch (chongWuXin)
        {
            case 0:
                chongWuXin_Image[0].sprite = chongWuXin_Sprite[0];
                chongWuXin_Image[1].sprite = chongWuXin_Sprite[0];
                chongWuXin_Image[2].sprite = chongWuXin_Sprite[0];
                //结束
                chongWuManager.TimeOver(0);
                break;
            case 1:
                chongWuXin_Image[0].sprite = chongWuXin_Sprite[1];
                chongWuXin_Image[1].sprite = chongWuXin_Sprite[0];
                chongWuXin_Image[2].sprite = chongWuXin_Sprite[0];
                break;
            case 2:
                chongWuXin_Image[0].sprite = chongWuXin_Sprite[1];
                chongWuXin_Image[1].sprite = chongWuXin_Sprite[1];
                chongWuXin_Image[2].sprite = chongWuXin_Sprite[0];
                break;
            case 3:
                chongWuXin_Image[0].sprite = chongWuXin_Sprite[1];
                chongWuXin_Image[1].sprite = chongWuXin_Sprite[1];
                chongWuXin_Image[2].sprite = chongWuXin_Sprite[1];
                break;
        }
        // Plays the break effect on the heart just emptied: going from 3 hearts to 2 animates
        // image 2.
        if (chongWuXin != 3)
        {
            chongWuXin_Image[chongWuXin].GetComponent<Animator>().SetTrigger("TX_XinSui");
        }
    }

    /// <summary>
    /// Clamps the count to 0..3 and redraws. A further miss at zero hearts leaves the count at zero
    /// but calls TimeOver(0) again through SetChongWuXin.
    /// </summary>
    private void AddChongWuXin(int xin)
    {
        chongWuXin += xin;
        if (chongWuXin > 3)
        {
            chongWuXin = 3;
        }
        else if (chongWuXin < 0)
        {
            chongWuXin = 0;
        }
        SetChongWuXin();
    }

    /// <summary>
    /// Clamps the meter to 0..chongWuHP_Max and redraws the bar: 50 plus 30 with a maximum of 60
    /// stores 60.
    /// </summary>
    private void AddChengGongJiLv(int hp)
    {
        chongWuHP += hp;
        if (chongWuHP > chongWuHP_Max)
        {
            chongWuHP = chongWuHP_Max;
        }
        else if (chongWuHP < 0)
        {
            chongWuHP = 0;
        }
        SetChengGongJiLvTiao();
    }

}
