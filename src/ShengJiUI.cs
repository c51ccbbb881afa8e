using UnityEngine;

/// <summary>
/// Upgrade screen root. It hides the leaderboard button on start.
/// </summary>
public class ShengJiUI : MonoBehaviour
{
    // 排行榜
    public GameObject paiHangBangButtonGO;
    // Start is called before the first frame update
    void Start()
    {
        this.paiHangBangButtonGO.SetActive(false);
    }

}
