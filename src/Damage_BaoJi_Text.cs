/*
 * Floating crit number: SetDemage writes the formatted value into the inspector-assigned text,
 * plays the scale animation and starts an upward drift, and after lifeTime seconds DeleteText
 * stops the drift and returns the object to its pool.
 */
using UnityEngine;
using UnityEngine.UI;

public class Damage_BaoJi_Text : MonoBehaviour
{

    [SerializeField]
    protected Text damageText;
    [SerializeField]
    protected float lifeTime;
    [SerializeField]
    protected float speed;
    protected bool isStart;
    protected Animator damageAnimator;

    protected void Awake()
    {
        damageAnimator = this.gameObject.GetComponent<Animator>();
    }

    public void SetDemage(long l)
    {
        damageText.text = PlayerDataModel.humanReadableByteCount(l); 
        damageAnimator.SetTrigger("SuoFangDongHua");
        isStart = true;
        // Invoke finds DeleteText by name, so renaming that method silently stops the return to
        // the pool.
        Invoke("DeleteText", lifeTime);
    }

    protected void DeleteText()
    {
        isStart = false;
        Pool.Instens.AddBaoJiText_Pool(this.gameObject);
    }

    protected void Update()
    {
        if (isStart)
        {
            this.transform.Translate(Vector3.up * speed * Time.deltaTime);
        }
    }

}
