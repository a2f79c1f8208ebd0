/*
 * Stretches this RectTransform over a pixel rectangle by turning its corners into screen-relative
 * anchors, and remembers the rectangle.
 */
using UnityEngine;

public class SetCanvasBounds : MonoBehaviour
{

    Rect lastSafeArea = new Rect(0, 0, 0, 0);

    void ApplySafeArea(Rect area)
    {

        var anchorMin = area.position;
        var anchorMax = area.position + area.size;
        // Example: rect (0,100,1000,1800) on a 1000x2000 screen gives anchors (0,0.05) to
        // (1,0.95).
        anchorMin.x /= Screen.width;
        anchorMin.y /= Screen.height;
        anchorMax.x /= Screen.width;
        anchorMax.y /= Screen.height;
        var rectTransform = GetComponent<RectTransform>();
        rectTransform.anchorMin = anchorMin;
        rectTransform.anchorMax = anchorMax;

        lastSafeArea = area;
    }

    void Update()
    {
    }

}
