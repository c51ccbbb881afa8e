/*
 * In Start, shows shenMiShopGO at a random anchor from shenMiShopZuoBiao when GuanKaLevel is 50 or
 * more and TimeGetter.Instance.Time is not -1, and hides it otherwise.
 */
using System;
using UnityEngine;

public class ShenMiShopDian : MonoBehaviour
{
    [SerializeField]
    private RectTransform[] shenMiShopZuoBiao;
    [SerializeField]
    private GameObject shenMiShopGO;

    private void Start()
    {
        if(PlayerDataModel.GetInstance().GuanKaLevel > 49 && TimeGetter.Instance.Time != -1)
        {
            shenMiShopGO.GetComponent<RectTransform>().localPosition = shenMiShopZuoBiao[UnityEngine.Random.Range(0, shenMiShopZuoBiao.Length)].localPosition;
            shenMiShopGO.SetActive(true);
        }
        else
        {
            shenMiShopGO.SetActive(false);
        }
    }

}
