using UnityEngine;

/// <summary>
/// The stage-clear reward screen of the battle scene.
/// </summary>
public class TongGuanJieMian : MonoBehaviour
{
    public void CloseJiangLi()
    {
        gameObject.SetActive(false);
    }
}
