/*
 * Shows the result of a round: at Start it copies TouManager's break and success counts into two
 * texts and wires the return button to load the scene named Level_GuanKa.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class BaMaoJieSuanUI : MonoBehaviour
{
    [SerializeField] Text baMaoCiShuText;
    [SerializeField] Text baMaoChengGongText;

    [SerializeField] Button fanHuiButton;

    void Start()
    {
        baMaoCiShuText.text = TouManager.Instens.BaDuanCiShu.ToString();
        baMaoChengGongText.text = TouManager.Instens.BaChengGongCiShu.ToString();
        fanHuiButton.onClick.AddListener(FanHuiGuanKaJieMian);
    }


    private void FanHuiGuanKaJieMian()
    {
        SceneManager.LoadScene("Level_GuanKa");
    }
}
