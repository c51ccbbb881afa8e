using UnityEngine;

/// <summary>
/// Reports achievement progress to Game Center (hero levels 1-6 toward level 30, in percent).
/// Game Center is not here: a report is logged.
/// </summary>
public class GameCenterExample : MonoBehaviour
{
    public void SubmitAchievements05(float percent) { ReportProgress("05", percent); }
    public void SubmitAchievements06(float percent) { ReportProgress("06", percent); }
    public void SubmitAchievements07(float percent) { ReportProgress("07", percent); }
    public void SubmitAchievements08(float percent) { ReportProgress("08", percent); }
    public void SubmitAchievements09(float percent) { ReportProgress("09", percent); }
    public void SubmitAchievements10(float percent) { ReportProgress("10", percent); }

    private void ReportProgress(string id, float percent)
    {
        Debug.Log("GameCenter achievement " + id + ": " + percent + "%");
    }
}
