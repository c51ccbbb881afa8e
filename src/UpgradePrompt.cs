using UnityEngine;

/// <summary>
/// Marks the upgrade-prompt object of an upgrade row; UP_Heros and UP_Tap look it up.
/// </summary>
public class UpgradePrompt : MonoBehaviour
{
}
