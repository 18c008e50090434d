// Stand-in for NGUI: UITable (children in a column), UIScrollView (Scroll, RestrictWithinBounds) and SpringPanel.
using System;
using UnityEngine;

// Lays its active children out top-down in one column, each below the previous one's widgets,
// centred horizontally on the table.
public class UITable : MonoBehaviour
{
    public void Reposition()
    {
        float y = 0f;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf) continue;
            Vector3 scale = child.localScale;
            float minX = 0f, maxX = 0f, minY = 0f, maxY = 0f;
            NGUITools.WidgetBounds(child, ref minX, ref maxX, ref minY, ref maxY);
            child.localPosition = new Vector3(-(minX + maxX) * 0.5f * scale.x, y - maxY * scale.y, child.localPosition.z);
            y -= (maxY - minY) * scale.y;
        }
    }
}

// A vertical scroll view: its object moves to scroll. It may move up from where it started as far as the
// content (the widgets below it) is taller than the screen.
public class UIScrollView : MonoBehaviour
{
    const float PixelsPerScrollUnit = 25f;

    [NonSerialized] bool mHasStart;
    [NonSerialized] Vector3 mStart;

    void Awake() => RememberStart();

    void RememberStart()
    {
        if (mHasStart) return;
        mHasStart = true;
        mStart = transform.localPosition;
    }

    // A wheel step: a negative delta scrolls down (the content moves up).
    public void Scroll(float delta)
    {
        if (!enabled || !gameObject.activeInHierarchy) return;
        RememberStart();
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(pos.x, pos.y - delta * PixelsPerScrollUnit, pos.z);
    }

    // Brings the view back within its bounds, at once or with a spring; true when it had to move.
    public bool RestrictWithinBounds(bool instant)
    {
        RememberStart();
        float minX = 0f, maxX = 0f, minY = 0f, maxY = 0f;
        NGUITools.WidgetBounds(transform, ref minX, ref maxX, ref minY, ref maxY);
        float range = Mathf.Max(0f, (maxY - minY) - NGUITools.screenSize.y);
        Vector3 pos = transform.localPosition;
        float offset = Mathf.Clamp(pos.y - mStart.y, 0f, range);
        Vector3 inside = new Vector3(mStart.x, mStart.y + offset, pos.z);
        if ((inside - pos).magnitude < 0.01f) return false;
        if (instant) transform.localPosition = inside;
        else SpringPanel.Begin(gameObject, inside, 13f);
        return true;
    }
}

// Moves an object's local position towards a target with a spring, then turns itself off.
public class SpringPanel : MonoBehaviour
{
    [NonSerialized] Vector3 target;
    [NonSerialized] float strength = 10f;

    void Update()
    {
        float delta = Mathf.Min(Time.deltaTime, 1f);
        // NGUI's frame-rate independent spring: the share of the way covered in delta seconds.
        float share = 1f - (float)Math.Pow(1.0 - 0.001 * strength, Math.Round(delta * 1000f));
        Vector3 before = transform.localPosition;
        Vector3 after = before + (target - before) * share;
        if ((target - after).magnitude < 0.1f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }
}
