// Stand-in for Unity's RectTransform and Rect; not Unity's code. Overlay UI: world units are screen pixels.
// anchoredPosition = pivot's localPosition minus the anchor reference point in the parent's rect; a root
// RectTransform (the canvas) has no parent rect: its size is sizeDelta and it sits at its position.
namespace UnityEngine;

public struct Rect
{
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    public Vector2 size => new Vector2(width, height);
}

public class RectTransform : Transform
{
    public Vector2 anchorMin = new Vector2(0.5f, 0.5f), anchorMax = new Vector2(0.5f, 0.5f), pivot = new Vector2(0.5f, 0.5f), sizeDelta = new Vector2(100, 100);

    public Rect rect
    {
        get
        {
            var ps = parent is RectTransform p ? p.rect.size : Vector2.zero;
            float w = ps.x * (anchorMax.x - anchorMin.x) + sizeDelta.x, h = ps.y * (anchorMax.y - anchorMin.y) + sizeDelta.y;
            return new Rect(-pivot.x * w, -pivot.y * h, w, h);
        }
    }

    Vector2 AnchorRef
    {
        get
        {
            if (!(parent is RectTransform p)) return Vector2.zero;
            var r = p.rect;
            return new Vector2(r.x + r.width * (anchorMin.x + (anchorMax.x - anchorMin.x) * pivot.x), r.y + r.height * (anchorMin.y + (anchorMax.y - anchorMin.y) * pivot.y));
        }
    }

    public Vector2 anchoredPosition
    {
        get => (Vector2)localPosition - AnchorRef;
        set { var a = AnchorRef; localPosition = new Vector3(a.x + value.x, a.y + value.y, localPosition.z); }
    }

    // Bottom-left, top-left, top-right, bottom-right.
    public void GetWorldCorners(Vector3[] fourCornersArray)
    {
        if (fourCornersArray == null || fourCornersArray.Length < 4) { Debug.LogError("Calling GetWorldCorners with an array that is null or has less than 4 elements."); return; }
        var r = rect;
        for (int i = 0; i < 4; i++) fourCornersArray[i] = TransformPoint(new Vector3(r.x + (i > 1 ? r.width : 0), r.y + (i % 3 > 0 ? r.height : 0)));
    }
}
