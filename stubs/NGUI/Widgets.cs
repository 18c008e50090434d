// Stand-in for NGUI: widgets (UIWidget, UISprite, UILabel), UIAtlas, UIPanel, UIProgressBar; they keep the state the code sets.
using UnityEngine;

// Base of the drawn widgets. The pivot is the centre: the widget covers width x height around its position.
public class UIWidget : MonoBehaviour
{
    [SerializeField] int mDepth;
    [SerializeField] int mWidth = 100;
    [SerializeField] int mHeight = 100;
    [SerializeField] float mAlpha = 1f;

    public int depth { get => mDepth; set => mDepth = value; }
    public int width { get => mWidth; set => mWidth = value; }
    public int height { get => mHeight; set => mHeight = value; }

    // Changed by TweenAlpha.
    public float alpha { get => mAlpha; set => mAlpha = Mathf.Clamp01(value); }

    // Snaps the position to whole pixels and the scale to +-1, as NGUI does.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3((float)System.Math.Round(pos.x), (float)System.Math.Round(pos.y), (float)System.Math.Round(pos.z));
        Vector3 ls = transform.localScale;
        transform.localScale = new Vector3(ls.x < 0 ? -1f : 1f, ls.y < 0 ? -1f : 1f, 1f);
    }

    // Places and sizes this widget over the target's rectangle (its widget, or a point when it has none),
    // with the edges moved by the given offsets in pixels.
    public virtual void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        if (go == null) return;
        UIWidget target = go.GetComponent<UIWidget>();
        float w = target != null ? target.width : 0f;
        float h = target != null ? target.height : 0f;
        width = Mathf.RoundToInt(w + right - left);
        height = Mathf.RoundToInt(h + top - bottom);
        transform.position = go.transform.position + new Vector3((left + right) * 0.5f, (bottom + top) * 0.5f, 0f);
    }
}

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";
    [SerializeField] UIAtlas mAtlas;

    public string spriteName { get => mSpriteName; set => mSpriteName = value; }
    public UIAtlas atlas { get => mAtlas; set => mAtlas = value; }
}

public class UILabel : UIWidget
{
    [SerializeField] string mText = "";

    public string text { get => mText; set => mText = value ?? ""; }
}

// An atlas asset (Resources.Load<UIAtlas>); sprites are referred to by name only.
public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
    [SerializeField] int mDepth;

    public int depth { get => mDepth; set => mDepth = value; }
}

public class UIProgressBar : MonoBehaviour
{
    [SerializeField] float mValue = 1f;

    public float value { get => mValue; set => mValue = Mathf.Clamp01(value); }
}
