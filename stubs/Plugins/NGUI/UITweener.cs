// Replacement for NGUI's UITweener, TweenPosition, TweenScale, TweenRotation, TweenAlpha and ActiveAnimation: they run on the engine's frame loop
// (in unscaled time, as NGUI's UI does by default) and then fire onFinished.
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    // The tweener whose onFinished is running.
    public static UITweener current;

    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    bool mStarted = false;
    float mStartTime = 0f;
    float mDuration = 0f;
    float mAmountPerDelta = 1000f;
    float mFactor = 0f;

    // Factor change per second: 1 / duration, negative while playing in reverse.
    float amountPerDelta
    {
        get
        {
            if (mDuration != duration)
            {
                mDuration = duration;
                mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
            }
            return mAmountPerDelta;
        }
    }

    void Start() { Update(); }

    void Update()
    {
        float time = Time.realtimeSinceStartup;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = time + delay;
        }
        if (time < mStartTime) return;

        mFactor += amountPerDelta * Time.unscaledDeltaTime;

        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor));
                mAmountPerDelta = -mAmountPerDelta;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= (float)System.Math.Floor(mFactor);
                mAmountPerDelta = -mAmountPerDelta;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            UITweener before = current;
            current = this;
            try { EventDelegate.Execute(onFinished); }
            finally { current = before; }
        }
        else Sample(mFactor, false);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }

    protected void Sample(float factor, bool isFinished) { OnUpdate(Mathf.Clamp01(factor), isFinished); }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    void Play(bool forward)
    {
        mAmountPerDelta = Mathf.Abs(amountPerDelta);
        if (!forward) mAmountPerDelta = -mAmountPerDelta;
        enabled = true;
        Update();
    }

    // Back to the start of the current direction (the 'from' end forward, the 'to' end in reverse).
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = (amountPerDelta < 0f) ? 1f : 0f;
        Sample(mFactor, false);
    }

    // Gets (or adds) a T on go and restarts it from the beginning, played forward once over duration seconds.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.duration = duration;
        comp.mFactor = 0f;
        comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
        comp.style = Style.Once;
        comp.enabled = true;
        return comp;
    }

    // A zero duration jumps to the end at once.
    protected void EndIfInstant()
    {
        if (duration <= 0f)
        {
            Sample(1f, true);
            enabled = false;
        }
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Begin<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.EndIfInstant();
        return comp;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from * (1f - factor) + to * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.EndIfInstant();
        return comp;
    }
}

// Rotation by Euler angles, each angle moving from 'from' to 'to'.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
    }

    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation comp = Begin<TweenRotation>(go, duration);
        comp.from = go.transform.localRotation.eulerAngles;
        comp.to = rot.eulerAngles;
        comp.EndIfInstant();
        return comp;
    }
}

// Alpha of the widget or panel (UIRect) on the object, or else under it.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIRect mRect;

    float value
    {
        get { return GetRect() != null ? mRect.alpha : 1f; }
        set { if (GetRect() != null) mRect.alpha = value; }
    }

    UIRect GetRect()
    {
        if (mRect == null)
        {
            mRect = GetComponent<UIRect>();
            if (mRect == null) mRect = GetComponentInChildren<UIRect>();
        }
        return mRect;
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Mathf.Lerp(from, to, factor);
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Begin<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.EndIfInstant();
        return comp;
    }
}

// Plays a clip of an Animation forward or in reverse and reports when it is done: it follows the clip's length
// over frames (the engine's animation moves nothing), then fires onFinished.
public class ActiveAnimation : MonoBehaviour
{
    // The ActiveAnimation whose onFinished is running.
    public static ActiveAnimation current;

    public List<EventDelegate> onFinished = new List<EventDelegate>();

    Animation mAnim;
    Direction mLastDirection = Direction.Toggle;
    float mLength = 0f;
    float mPos = 0f;
    bool mPlaying = false;

    public bool isPlaying { get { return mPlaying; } }

    public static ActiveAnimation Play(Animation anim, Direction playDirection)
    {
        return Play(anim, null, playDirection);
    }

    // As NGUI does without an enable condition, nothing plays on an inactive object and null comes back.
    public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection)
    {
        if (!anim.gameObject.activeInHierarchy) return null;
        ActiveAnimation aa = anim.GetComponent<ActiveAnimation>();
        if (aa == null) aa = anim.gameObject.AddComponent<ActiveAnimation>();
        aa.mAnim = anim;
        aa.Play(clipName, playDirection);
        return aa;
    }

    void Play(string clipName, Direction playDirection)
    {
        if (playDirection == Direction.Toggle)
            playDirection = (mLastDirection != Direction.Forward) ? Direction.Forward : Direction.Reverse;

        AnimationClip clip = string.IsNullOrEmpty(clipName) ? mAnim.clip : mAnim.GetClip(clipName);
        if (string.IsNullOrEmpty(clipName)) mAnim.Play(); else mAnim.Play(clipName);

        mLength = clip != null ? clip.length : 0f;
        // A clip that already reached its end in this direction plays again from the other end.
        if (playDirection == Direction.Forward && mPos >= mLength) mPos = 0f;
        else if (playDirection == Direction.Reverse && mPos <= 0f) mPos = mLength;
        mPos = Mathf.Clamp(mPos, 0f, mLength);
        mLastDirection = playDirection;
        mPlaying = true;
        enabled = true;
    }

    void Update()
    {
        if (!mPlaying) return;
        mPos += (int)mLastDirection * Time.unscaledDeltaTime;
        if (mLastDirection == Direction.Forward ? mPos < mLength : mPos > 0f) return;
        mPos = Mathf.Clamp(mPos, 0f, mLength);
        mPlaying = false;
        enabled = false;
        ActiveAnimation before = current;
        current = this;
        try { EventDelegate.Execute(onFinished); }
        finally { current = before; }
    }
}
