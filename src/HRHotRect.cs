/*
 * Target zone laid out as a horizontal anchor range on its RectTransform. Each RePosition draws a
 * width between MinWidth and MaxWidth and a start point that keeps the zone inside 0..1. It then
 * exposes both bounds for grading.
 */
using UnityEngine;

public class HRHotRect : MonoBehaviour
{
    private RectTransform rect;

    public float MinWidth { private get; set; }

    public float MaxWidth { private get; set; }

    public float MinPosition { get; private set; }

    public float MaxPosition { get; private set; }

    private void Start()
    {
        rect = transform as RectTransform;

        RePosition(0);
    }

    public void RePosition(float sliderPosition)
    {
        float width = Random.Range(MinWidth, MaxWidth);
        MinPosition = Random.Range(0, 1 - width);
        MaxPosition = MinPosition + width;

        rect.anchorMin = new Vector2(MinPosition, rect.anchorMin.y);
        rect.anchorMax = new Vector2(MaxPosition, rect.anchorMax.y);
    }
}
