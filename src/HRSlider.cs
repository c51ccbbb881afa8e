/*
 * Pointer that sweeps its anchors from 0 to 1 and back. Each sweep lasts 1 divided by a random
 * speed between MinSpeed and MaxSpeed. After a sweep the direction flips and a new duration is
 * drawn. Position reports the same 0..1 value the anchors use, and movement happens only while
 * ZhiZhenMove is true.
 */
using UnityEngine;
using UnityEngine.UI;

public class HRSlider : MonoBehaviour
{
    [SerializeField]
    private Sprite[] zhiZhenImage;

    private RectTransform rect;
    private float duration;
    private float time;
    private bool forward = true;

    public float MinSpeed { private get; set; }

    public float MaxSpeed { private get; set; }

    public float Position
    {
        get
        {
            return forward ? time / duration : 1 - (time / duration);
        }
    }

    public bool ZhiZhenMove { private get; set; }

    private void Start()
    {
        Init();
    }

    public void Init()
    {
        rect = transform as RectTransform;
        rect.anchorMin = new Vector2(0, rect.anchorMin.y);
        rect.anchorMax = new Vector2(0, rect.anchorMax.y);

        // A drawn speed of 2 gives a 0.5-second sweep.
        duration = 1 / Random.Range(MinSpeed, MaxSpeed);
    }

    private void Update()
    {
        if (this.ZhiZhenMove)
        {
            time += Time.deltaTime;
            // The time restarts at 0 instead of carrying the overshoot, so each sweep starts
            // exactly at its end point.
            if (time > duration)
            {
                duration = 1 / Random.Range(MinSpeed, MaxSpeed);
                time = 0;
                forward = !forward;
            }

            float value = forward ? time / duration : 1 - (time / duration);
            rect.anchorMin = new Vector2(value, rect.anchorMin.y);
            rect.anchorMax = new Vector2(value, rect.anchorMax.y);

            // Swaps the pointer sprite on press and release, only while the pointer is moving.
            if (Input.GetMouseButtonDown(0))
            {
                GetComponent<Image>().sprite = zhiZhenImage[0];
            }
            if (Input.GetMouseButtonUp(0))
            {
                GetComponent<Image>().sprite = zhiZhenImage[1];
            }
        }
    }
}
