// Replacement for NGUI's UIPanel, UIScrollView, UIDragScrollView, SpringPanel and UIDrawCall: panels keep their alpha and clip region; scroll views move their content.
using UnityEngine;

public class UIPanel : UIRect
{
    [SerializeField] float mAlpha = 1f;
    [SerializeField] Vector4 mClipRange;
    [SerializeField] Vector2 mClipOffset;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    // Clip region: centre (x, y) and size (z, w).
    public Vector4 baseClipRegion { get { return mClipRange; } set { mClipRange = value; } }

    public Vector2 clipOffset { get { return mClipOffset; } set { mClipOffset = value; } }

    // The size of the clip region, or of the screen when the panel does not clip.
    public Vector2 GetViewSize()
    {
        if (mClipRange.z > 0f && mClipRange.w > 0f) return new Vector2(mClipRange.z, mClipRange.w);
        return new Vector2(Screen.width, Screen.height);
    }
}

public class UIScrollView : MonoBehaviour
{
    public delegate void OnDragNotification();

    public float momentumAmount = 35f;
    public OnDragNotification onDragFinished;

    Vector3 mStartPos;
    Vector2 mStartOffset;
    bool mStarted = false;

    protected virtual void Awake() { Remember(); }

    void Remember()
    {
        if (mStarted) return;
        mStarted = true;
        mStartPos = transform.localPosition;
        UIPanel panel = GetComponent<UIPanel>();
        mStartOffset = panel != null ? panel.clipOffset : Vector2.zero;
    }

    // Moves the content back to where it started, undoing any scrolling.
    public void ResetPosition()
    {
        Remember();
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null) sp.enabled = false;
        transform.localPosition = mStartPos;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null) panel.clipOffset = mStartOffset;
    }
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

// Springs a panel's object to a target position over frames, moving the clip offset the other way so the view follows.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        float delta = Mathf.Min(Time.unscaledDeltaTime, 1f);
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Pow(1f - Mathf.Clamp01(0.001f * strength), Mathf.RoundToInt(delta * 1000f));
        Vector3 after = Vector3.Lerp(before, target, t);
        if ((after - target).sqrMagnitude < 0.01f)
        {
            after = target;
            enabled = false;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = after - before;
            Vector2 co = panel.clipOffset;
            co.x -= moved.x;
            co.y -= moved.y;
            panel.clipOffset = co;
        }
    }
}

public class UIDrawCall : MonoBehaviour
{
    // Draw calls are not built here, so no inactive one is left to release.
    public static void ReleaseInactive()
    {
    }
}
