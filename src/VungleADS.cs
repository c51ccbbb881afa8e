using UnityEngine;

/// <summary>
/// The Vungle rewarded ad, used when no Unity ad is ready. The Vungle SDK is not here, so no SDK
/// is ever ready (SDKIsOver stays false) and an ad asked for anyway is only logged.
/// </summary>
public class VungleADS : MonoBehaviour
{
    public bool SDKIsOver;

    public void DisplayInsentivizedAD()
    {
        Debug.Log("Vungle ad: no SDK");
    }
}
