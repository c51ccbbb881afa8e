using System;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Persistent audio singleton. Each sound type has its own AudioSource, so a new clip only cuts off
/// a sound of the same kind.
/// </summary>
public class MusicManager : MonoBehaviour
{
    public static MusicManager instance = null;

    public AudioSource musicSource;//背景音乐组件
    public AudioClip tongGuanYinYue;//通关音乐

    public AudioSource tapSource01;//音效 点击
    public AudioSource hitSource01;//音效 攻击01
    public AudioSource hitSource02;//音效 攻击02
    public AudioSource hitSource03;//音效 攻击03
    public AudioSource hitSource04;//音效 攻击04
    public AudioSource hitSource05;//音效 攻击05
    public AudioSource hitSource06;//音效 攻击06
    public AudioSource hitSource07;//音效 攻击07
    public AudioSource jiNengSource01;//音效 技能01
    public AudioSource bossSource01;//音效 BOSS01
    public AudioSource huiFuSource01;//音效 回复01
    public AudioSource playerSource_GongJi;//音效 主角
    public AudioSource playerSource_JiNeng;//音效 主角技能
    public AudioSource playerSource_ShouShang;//音效 主角受伤
    public AudioSource playerSource_SiWang;//音效 主角死亡
    [SerializeField]
    private int isJingYin;//0 开启 1 静音
    private string jingYinKey = "JingYin_Key";//声音开关


    /// <summary>
    /// Random.Range with floats includes both ends, so pitch falls between 0.95 and 1.05.
    /// </summary>
    public float lowPitchRange = 0.95f;//音高下限
    public float highPitchRange = 1.05f;//音高上限

    public int IsJingYin
    {
        get
        {
            return isJingYin;
        }
    }
    private void Awake()
    {
        // The first instance is kept; any later duplicate destroys its own GameObject.
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }
        DontDestroyOnLoad(gameObject);
    }

    public void SetBGM()
    {
        // The integer Random.Range excludes the upper bound, so indices run 0 to 25 and are padded
        // to two digits, e.g. "BGM_ZD_07".
        musicSource.clip = Resources.Load<AudioClip>("Sounds/BGM/BGM_ZD_" + UnityEngine.Random.Range(0, 26).ToString("00"));
        // The victory music turned looping off; background music loops again.
        musicSource.loop = true;
        musicSource.Play();
    }

    public void ShengLiBGM()
    {
        musicSource.clip = tongGuanYinYue;
        // Loop is turned off so the victory music plays once.
        musicSource.loop = false;
        musicSource.Play();
    }

	
	void Start ()
    {
        Init();
        // Init runs first so the saved mute state applies before the first track starts.
        SetBGM();

    }




    private void Init()
    {
        // Defaults to 0, unmuted, when the key is absent. Saved values other than 0 or 1 leave
        // every source's mute as it is.
        isJingYin = ObscuredPrefs.GetInt(jingYinKey,0);
        if(isJingYin==1)
        {
            musicSource.mute = true;
            tapSource01.mute = true;
            hitSource01.mute = true;
            hitSource02.mute = true;
            hitSource03.mute = true;
            hitSource04.mute = true;
            hitSource05.mute = true;
            hitSource06.mute = true;
            hitSource07.mute = true;
            jiNengSource01.mute = true;
            bossSource01.mute = true;
            huiFuSource01.mute = true;
            playerSource_GongJi.mute = true;
            playerSource_JiNeng.mute = true;
            playerSource_ShouShang.mute = true;
            playerSource_SiWang.mute = true; ;
        }
        else if(isJingYin==0)
        {
            musicSource.mute = false;
            tapSource01.mute = false;
            hitSource01.mute = false;
            hitSource02.mute = false;
            hitSource03.mute = false;
            hitSource04.mute = false;
            hitSource05.mute = false;
            hitSource06.mute = false;
            hitSource07.mute = false;
            jiNengSource01.mute = false;
            bossSource01.mute = false;
            huiFuSource01.mute = false;
            playerSource_GongJi.mute = false;
            playerSource_JiNeng.mute = false;
            playerSource_ShouShang.mute = false;
            playerSource_SiWang.mute = false;

        }

    }

    /// <summary>
    /// Replaces whatever clip tapSource01 was playing. Each PlaySingle method below behaves the
    /// same way on its own source.
    /// </summary>
    public void PlaySingle_01(AudioClip clip)
    {
        tapSource01.clip = clip;
        tapSource01.Play();
    }

    public void PlaySingle_Hit_01(AudioClip clip)
    {
        hitSource01.clip = clip;
        hitSource01.Play();
    }
    public void PlaySingle_Hit_02(AudioClip clip)
    {
        hitSource02.clip = clip;
        hitSource02.Play();
    }
    public void PlaySingle_Hit_03(AudioClip clip)
    {
        hitSource03.clip = clip;
        hitSource03.Play();
    }
    public void PlaySingle_Hit_04(AudioClip clip)
    {
        hitSource04.clip = clip;
        hitSource04.Play();
    }
    public void PlaySingle_Hit_05(AudioClip clip)
    {
        hitSource05.clip = clip;
        hitSource05.Play();
    }
    public void PlaySingle_Hit_06(AudioClip clip)
    {
        hitSource06.clip = clip;
        hitSource06.Play();
    }
    public void PlaySingle_Hit_07(AudioClip clip)
    {
        hitSource07.clip = clip;
        hitSource07.Play();
    }

    public void PlaySingle_JiNeng_01(AudioClip clip)
    {
        jiNengSource01.clip = clip;
        jiNengSource01.Play();
    }

    public void PlaySingle_Boss_01(AudioClip clip)
    {
        bossSource01.clip = clip;
        bossSource01.Play();
    }
    public void PlaySingle_HuiFu_01(AudioClip clip)
    {
        huiFuSource01.clip = clip;
        huiFuSource01.Play();
    }

     //自身攻击
    public void RandomizeSfx_PlayerHit(params AudioClip[] clips)
    {
                    //Generate a random number between 0 and the length of our array of clips passed in.
                    int randomIndex = UnityEngine.Random.Range(0, clips.Length);

                    //Choose a random pitch to play back our clip at between our high and low pitch ranges.
                    float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);

                    //Set the pitch of the audio source to the randomly chosen pitch.
                    playerSource_GongJi.pitch = randomPitch;

                    //Set the clip to the clip at our randomly chosen index.
                    playerSource_GongJi.clip = clips[randomIndex];

                    //Play the clip.
                    playerSource_GongJi.Play();
    }
     //技能
    public void RandomizeSfx_PlayerJiNeng(params AudioClip[] clips)
    {
                //Generate a random number between 0 and the length of our array of clips passed in.
                int randomIndex = UnityEngine.Random.Range(0, clips.Length);

                //Choose a random pitch to play back our clip at between our high and low pitch ranges.
                float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);

                //Set the pitch of the audio source to the randomly chosen pitch.
                playerSource_JiNeng.pitch = randomPitch;

                //Set the clip to the clip at our randomly chosen index.
                playerSource_JiNeng.clip = clips[randomIndex];

                //Play the clip.
                playerSource_JiNeng.Play();
    }

     //自身受伤
    public void RandomizeSfx_PlayerShouShang(params AudioClip[] clips)
    {
        //Generate a random number between 0 and the length of our array of clips passed in.
        int randomIndex = UnityEngine.Random.Range(0, clips.Length);

        //Choose a random pitch to play back our clip at between our high and low pitch ranges.
        float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);

        //Set the pitch of the audio source to the randomly chosen pitch.
        playerSource_ShouShang.pitch = randomPitch;

        //Set the clip to the clip at our randomly chosen index.
        playerSource_ShouShang.clip = clips[randomIndex];

        //Play the clip.
        playerSource_ShouShang.Play();
    }
    /// <summary>
    /// 主角死亡
    /// </summary>
    /// <param name="clip"></param>
    public void PlaySingle_Player_SiWang(AudioClip clip)
    {
        // Setting the clip and calling Play restarts the source even if a death sound is still
        // playing.
        playerSource_SiWang.clip = clip;
        playerSource_SiWang.Play();
    }

    /// <summary>
    /// An empty clips array makes Range(0, 0) return 0, and clips[0] then throws. Callers must pass
    /// at least one clip.
    /// </summary>
    public void RandomizeSfx_01(params AudioClip[] clips)
    {
        //Generate a random number between 0 and the length of our array of clips passed in.
        int randomIndex = UnityEngine.Random.Range(0, clips.Length);

        //Choose a random pitch to play back our clip at between our high and low pitch ranges.
        float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);

        //Set the pitch of the audio source to the randomly chosen pitch.
        tapSource01.pitch = randomPitch;

        //Set the clip to the clip at our randomly chosen index.
        tapSource01.clip = clips[randomIndex];

        //Play the clip.
        tapSource01.Play();
    }

    /// <summary>
    /// Pitch stays on hitSource01 after this call, so later PlaySingle_Hit_01 sounds keep the
    /// random pitch.
    /// </summary>
    public void RandomizeSfx_Hit_01(params AudioClip[] clips)
    {
        //Generate a random number between 0 and the length of our array of clips passed in.
        int randomIndex = UnityEngine.Random.Range(0, clips.Length);

        //Choose a random pitch to play back our clip at between our high and low pitch ranges.
        float randomPitch = UnityEngine.Random.Range(lowPitchRange, highPitchRange);

        //Set the pitch of the audio source to the randomly chosen pitch.
        hitSource01.pitch = randomPitch;

        //Set the clip to the clip at our randomly chosen index.
        hitSource01.clip = clips[randomIndex];

        //Play the clip.
        hitSource01.Play();
    }
    //静音
    public void JingYinMusic()
    {
        // Saved before muting so the choice survives restarts and is read back by Init.
        isJingYin = 1;
        ObscuredPrefs.SetInt(jingYinKey, isJingYin);
        musicSource.mute = true;
        tapSource01.mute = true;
        hitSource01.mute = true;
        hitSource02.mute = true;
        hitSource03.mute = true;
        hitSource04.mute = true;
        hitSource05.mute = true;
        hitSource06.mute = true;
        hitSource07.mute = true;
        jiNengSource01.mute = true;
        bossSource01.mute = true;
        huiFuSource01.mute = true;
        playerSource_GongJi.mute = true;
        playerSource_JiNeng.mute = true;
        playerSource_ShouShang.mute = true;
        playerSource_SiWang.mute = true; ;

    }
    //回复音效
    public void HuiFuMusic()
    {
        // Saves 0 so Init unmutes every source on the next start.
        isJingYin = 0;
        ObscuredPrefs.SetInt(jingYinKey, isJingYin);
        musicSource.mute = false;
        tapSource01.mute = false;
        hitSource01.mute = false;
        hitSource02.mute = false;
        hitSource03.mute = false;
        hitSource04.mute = false;
        hitSource05.mute = false;
        hitSource06.mute = false;
        hitSource07.mute = false;
        jiNengSource01.mute = false;
        bossSource01.mute = false;
        huiFuSource01.mute = false;
        playerSource_GongJi.mute = false;
        playerSource_JiNeng.mute = false;
        playerSource_ShouShang.mute = false;
        playerSource_SiWang.mute = false;
    }
}
