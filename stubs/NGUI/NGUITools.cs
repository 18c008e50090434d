// Stand-in for NGUI: NGUITools (screen size, random range, destroying objects).
using UnityEngine;

public static class NGUITools
{
    public static Vector2 screenSize => new Vector2(Screen.width, Screen.height);

    // Both ends included.
    public static int RandomRange(int min, int max)
    {
        if (min == max) return min;
        return Random.Range(min, max + 1);
    }

    // Detaches a GameObject from its parent at once (so the parent's childCount drops), destroyed at the end of the frame.
    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    // As NGUI on a device (not the editor): a deferred Destroy.
    public static void DestroyImmediate(Object obj)
    {
        if (obj != null) Object.Destroy(obj);
    }

    // The rectangle covered by the active widgets of root and its descendants, in root's local space
    // (widgets are centred on their position; rotations are ignored). All zero when there are none.
    internal static void WidgetBounds(Transform root, ref float minX, ref float maxX, ref float minY, ref float maxY)
    {
        bool found = false;
        float x0 = 0f, x1 = 0f, y0 = 0f, y1 = 0f;
        Collect(root, root, ref found, ref x0, ref x1, ref y0, ref y1);
        minX = x0; maxX = x1; minY = y0; maxY = y1;
    }

    static void Collect(Transform t, Transform root, ref bool found, ref float x0, ref float x1, ref float y0, ref float y1)
    {
        if (!t.gameObject.activeSelf) return;
        UIWidget w = t.GetComponent<UIWidget>();
        if (w != null)
        {
            Vector3 a = ToRoot(t, root, new Vector3(-w.width * 0.5f, -w.height * 0.5f, 0f));
            Vector3 b = ToRoot(t, root, new Vector3(w.width * 0.5f, w.height * 0.5f, 0f));
            float ax = Mathf.Min(a.x, b.x), bx = Mathf.Max(a.x, b.x), ay = Mathf.Min(a.y, b.y), by = Mathf.Max(a.y, b.y);
            if (!found)
            {
                found = true;
                x0 = ax; x1 = bx; y0 = ay; y1 = by;
            }
            else
            {
                x0 = Mathf.Min(x0, ax); x1 = Mathf.Max(x1, bx); y0 = Mathf.Min(y0, ay); y1 = Mathf.Max(y1, by);
            }
        }
        for (int i = 0; i < t.childCount; i++)
            Collect(t.GetChild(i), root, ref found, ref x0, ref x1, ref y0, ref y1);
    }

    static Vector3 ToRoot(Transform t, Transform root, Vector3 p)
    {
        for (; t != null && t != root; t = t.parent)
            p = t.localPosition + Vector3.Scale(t.localScale, p);
        return p;
    }
}
