using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Shows a rewarded Unity ad; a finished ad is counted in BoFangCiShu_Key (ChengJiu_02).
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
        if (result == ShowResult.Finished)
        {
            PlayerPrefs.SetInt("BoFangCiShu_Key", PlayerPrefs.GetInt("BoFangCiShu_Key", 0) + 1);
        }
    }
}
