using UnityEngine;

/// <summary>
/// The forge panel of the map: shows the forging page (ZhuangBeiDuanZao panels) of one hero.
/// </summary>
public class DuanZaoManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] heroDuanZaoGO;

    public void OpenDuanZhao(int index)
    {
        for (int i = 0; i < heroDuanZaoGO.Length; i++)
        {
            heroDuanZaoGO[i].SetActive(i == index);
        }
    }
}
