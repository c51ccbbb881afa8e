using UnityEngine;

/// <summary>
/// SetXianShi turns on exactly one object: jieSuoGO for 0, shengJiGO for 1, shangXianGO for 2. Any
/// other value hides all three.
/// </summary>
public class ZhuangBeiXianShi : MonoBehaviour
{
    [SerializeField]
    private GameObject jieSuoGO;
    [SerializeField]
    private GameObject shengJiGO;
    [SerializeField]
    private GameObject shangXianGO;

    public void SetXianShi(int zhuangTai)
    {
        jieSuoGO.SetActive(zhuangTai == 0);
        shengJiGO.SetActive(zhuangTai == 1);
        shangXianGO.SetActive(zhuangTai == 2);
    }
}
