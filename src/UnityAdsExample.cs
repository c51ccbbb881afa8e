using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded Unity ad; a finished ad is counted in BoFangCiShu_Key (ChengJiu_02), and the
/// battle scene's ad overlay is closed when the ad ends.
/// </summary>
public class UnityAdsExample : MonoBehaviour
{
    public void ShowAd()
    {
        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;
        Advertisement.Show("rewardedVideo", options);
    }

    private void HandleShowResult(ShowResult result)
    {
        // 广告结束，关闭关卡界面的广告遮罩
        if (GameGUI.instance != null)
        {
            GameGUI.instance.GuangGaoZheZhaoGO.SetActive(false);
        }
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("BoFangCiShu_Key", PlayerPrefs.GetInt("BoFangCiShu_Key", 0) + 1);
        }
    }
}
