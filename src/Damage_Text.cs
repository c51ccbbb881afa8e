/*
 * Floating damage label. Awake finds the Animator and Text on the same object. SetDemage or
 * ShuXingDemage fills and colours the text, plays the scale animation and starts an upward drift.
 * After lifeTime seconds the virtual DeleteText stops the drift and hands the object back to a
 * pool, and subclasses override it to choose which pool.
 */
using UnityEngine;
using UnityEngine.UI;


public class Damage_Text : MonoBehaviour
{
    protected Text damageText;
    [SerializeField]
    protected float lifeTime;
    [SerializeField]
    protected float speed;
    protected bool isStart;
    protected Animator damageAnimator;

    protected void Awake()
    {
        damageAnimator = this.GetComponent<Animator>();
        damageText = this.GetComponent<Text>();
    }

    public void SetDemage(long l)
    {
        // White is set again because a pooled instance may still hold the colour from an earlier
        // ShuXingDemage call.
        damageText.color = Color.white;
        damageText.text = PlayerDataModel.humanReadableByteCount(l);
        damageAnimator.SetTrigger("SuoFangDongHua");
        isStart = true;
        Invoke("DeleteText", lifeTime);
    }

    public void ShuXingDemage(Color c,string n,long l)
    {
        damageText.color = c;
        // The prefix n is joined straight to the number with no separator.
        damageText.text = n+PlayerDataModel.humanReadableByteCount(l);
        damageAnimator.SetTrigger("SuoFangDongHua");
        isStart = true;
        Invoke("DeleteText", lifeTime);
    }

    protected virtual void DeleteText()
    {
        isStart = false;
        Pool.Instens.AddDemageText_pool(this.gameObject);
    }

    protected void Update()
    {
        if (isStart)
        {
            this.transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
    }

}
