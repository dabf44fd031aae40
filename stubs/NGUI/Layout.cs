// Stand-in for NGUI's panels and layout: UIPanel, UIScrollView, UIGrid, UICenterOnChild and the
// NGUITools helpers. Nothing is drawn or dragged; positions and clip regions are kept as set.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] int mDepth;
    [SerializeField] Vector2 mClipOffset;
    [SerializeField] Vector4 mClipRange;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    /// <summary>The clipped area: centre x, y and size z, w.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>The size of the clipped area, or of the screen when the panel clips nothing.</summary>
    public Vector2 GetViewSize()
    {
        if (mClipRange.z > 0f && mClipRange.w > 0f) return new Vector2(mClipRange.z, mClipRange.w);
        return new Vector2(Screen.width, Screen.height);
    }

    public void SetRect(float x, float y, float width, float height)
    {
        mClipRange = new Vector4(x + width * 0.5f, y + height * 0.5f, width, height);
    }
}

/// <summary>Scrolls its content by moving itself and shifting its panel's clip the other way.</summary>
public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;

    /// <summary>Drags come from touches on the screen; none are simulated here.</summary>
    public bool isDragging { get; private set; }

    public UIPanel panel { get { return GetComponent<UIPanel>(); } }

    void Awake() { startPosition = transform.localPosition; }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        UIPanel p = panel;
        if (p != null) p.clipOffset -= new Vector2(relative.x, relative.y);
    }

    /// <summary>Scrolls back to where the view started.</summary>
    public void ResetPosition() { MoveRelative(startPosition - transform.localPosition); }
}

/// <summary>Lays its children out in cells, row by row (or column by column).</summary>
public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (!repositionNow) return;
        repositionNow = false;
        Reposition();
    }

    public void Reposition()
    {
        int x = 0, y = 0;
        foreach (Transform child in transform)
        {
            if (hideInactive && !child.gameObject.activeSelf) continue;
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                y++;
            }
        }
    }

    public void AddChild(Transform trans)
    {
        if (trans == null) return;
        trans.parent = transform;
        Reposition();
    }
}

/// <summary>Keeps one child of a scroll view in the middle of its panel.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject { get; private set; }

    void OnEnable()
    {
        UIScrollView view = ScrollView();
        if (view == null || view.panel == null) return;
        Transform closest = null;
        float best = float.MaxValue;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeInHierarchy) continue;
            float d = Offset(view, child).sqrMagnitude;
            if (d < best)
            {
                best = d;
                closest = child;
            }
        }
        if (closest != null) CenterOn(closest);
    }

    public void CenterOn(Transform target)
    {
        if (target == null) return;
        UIScrollView view = ScrollView();
        if (view != null && view.panel != null) view.MoveRelative(-Offset(view, target));
        centeredObject = target.gameObject;
    }

    UIScrollView ScrollView()
    {
        for (Transform t = transform; t != null; t = t.parent)
        {
            UIScrollView view = t.GetComponent<UIScrollView>();
            if (view != null) return view;
        }
        return null;
    }

    /// <summary>How far the target sits from the middle of the view's clipped area.</summary>
    static Vector3 Offset(UIScrollView view, Transform target)
    {
        Vector3 local = view.transform.InverseTransformPoint(target.position);
        Vector4 clip = view.panel.baseClipRegion;
        Vector2 offset = view.panel.clipOffset;
        return new Vector3(local.x - clip.x - offset.x, local.y - clip.y - offset.y, 0f);
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state)
    {
        if (go != null) go.SetActive(state);
    }

    public static bool GetActive(GameObject go) { return go != null && go.activeInHierarchy; }
}
