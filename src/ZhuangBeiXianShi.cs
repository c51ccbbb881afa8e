using UnityEngine;

public class ZhuangBeiXianShi : MonoBehaviour
{
    [SerializeField]
    private GameObject jieSuoGO;
    [SerializeField]
    private GameObject shengJiGO;
    [SerializeField]
    private GameObject shangXianGO;

    /// <summary>
    /// Exactly one of the three markers is shown: 0 unlock, 1 level up, 2 cap; any other value
    /// hides all three.
    /// </summary>
    public void SetXianShi(int x)
    {
        jieSuoGO.SetActive(x == 0);
        shengJiGO.SetActive(x == 1);
        shangXianGO.SetActive(x == 2);
    }
}
