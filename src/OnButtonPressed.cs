/*
 * Turns pointer input on one hair into pull and release calls. A press after TouManager has
 * started begins pulling on the linked TouFaClass and plays the head animation, and releasing or
 * leaving the area lets go. isBaDuan, set by TouFaClass when a hair breaks without dying, stops
 * the later release from triggering a second letting-go.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OnButtonPressed : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{
    [SerializeField]  private TouFaClass touFaClass;


    public bool isBaDuan;//表明巴的头发被巴短过了

    private bool isDown;//记录按下
    private bool isExit;//记录是否离开有效范围
    float lastIsDownTime;
    float delay = 0.2f;


    private void Update()
    {
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (TouManager.Instens.IsStart)
        {
            isDown = true;
            isExit = false;
            isBaDuan = false;
            lastIsDownTime = Time.time;
            Debug.Log("按下");
            touFaClass.BaTouFa();
            TouManager.Instens.BaTouFa();
        }

    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isDown = false;
        Debug.Log("抬起");
        if (!isExit && !isBaDuan)
        {
            touFaClass.SongKai();
            TouManager.Instens.SongKai();
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        if (isDown)
        {
            touFaClass.SongKai();
            TouManager.Instens.SongKai();
        }
        isDown = false;
        isExit = true;

        Debug.Log("离开");
    }

}
