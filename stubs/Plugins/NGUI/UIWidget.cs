// Replacement for NGUI's UIRect, UIWidget and UIWidgetContainer: widgets keep their colour, alpha, size and anchors.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    // An anchor side: the target it follows and its offset. Kept as state; no layout pass follows it.
    [System.Serializable]
    public class AnchorPoint
    {
        [HideInInspector] public Transform target;  // no target unless one is set (not given a blank object)
        public float relative = 0f;
        public int absolute = 0;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }
    }

    public AnchorPoint leftAnchor = new AnchorPoint(0f);
    public AnchorPoint rightAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    // Anchors both sides to t with no offset; null detaches the widget from its anchors.
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t; leftAnchor.relative = 0f; leftAnchor.absolute = 0;
        rightAnchor.target = t; rightAnchor.relative = 1f; rightAnchor.absolute = 0;
    }
}

public class UIWidget : UIRect
{
    public delegate void OnDimensionsChanged();

    // Called after width or height changed.
    public OnDimensionsChanged onChange;

    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    public Color color { get { return mColor; } set { mColor = value; } }

    public override float alpha { get { return mColor.a; } set { mColor.a = value; } }

    public int width { get { return mWidth; } set { SetDimensions(value, mHeight); } }

    public int height { get { return mHeight; } set { SetDimensions(mWidth, value); } }

    protected void SetDimensions(int w, int h)
    {
        if (w < 2) w = 2;
        if (h < 2) h = 2;
        if (w == mWidth && h == mHeight) return;
        mWidth = w;
        mHeight = h;
        if (onChange != null) onChange();
    }
}

// Base of the NGUI controls (buttons, toggles, grids...).
public class UIWidgetContainer : MonoBehaviour
{
}
