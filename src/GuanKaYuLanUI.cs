/*
 * Holds Inspector-assigned text fields and buttons for a stage preview panel, including two
 * difficulty buttons. Start and Update are empty, so this class neither fills the texts nor
 * attaches any button listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class GuanKaYuLanUI : MonoBehaviour
{
    [SerializeField]
    private Text guanKaText;

    [SerializeField]
    private Text bossNameText;

    [SerializeField]
    private Text bossHPText;

    [SerializeField]
    private Text zuiSuTongGuanText;

    [SerializeField]
    private Button liftButton;

    [SerializeField]
    private Button rightButton;

    [SerializeField]
    private Button kaiShiButton;

    [SerializeField]
    private Button nanDuButton01;//简单

    [SerializeField]
    private Button nanDuButton02;//困难


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
