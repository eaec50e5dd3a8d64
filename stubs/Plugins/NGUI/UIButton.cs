// Replacement for NGUI's UIButtonColor, UIButton, UIToggle, UIInput, UIPopupList, UIProgressBar and UISlider: controls keep their values and run their delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : UIWidgetContainer
{
    public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
    public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
    public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    protected UIWidget mWidget;
    protected Color mDefaultColor;
    bool mInitDone = false;

    // The colour of the normal state; taken from the widget on the button's object the first time it is needed.
    public Color defaultColor
    {
        get { Init(); return mDefaultColor; }
        set { Init(); mDefaultColor = value; UpdateColor(); }
    }

    protected void Init()
    {
        if (mInitDone) return;
        mInitDone = true;
        mWidget = GetComponent<UIWidget>();
        mDefaultColor = mWidget != null ? mWidget.color : Color.white;
    }

    protected virtual bool isColorEnabled { get { return enabled; } }

    protected void UpdateColor()
    {
        Init();
        if (mWidget != null) mWidget.color = isColorEnabled ? mDefaultColor : disabledColor;
    }
}

public class UIButton : UIButtonColor
{
    // The button whose onClick is running.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();
    public string hoverSprite;
    public string pressedSprite;

    [SerializeField] string mNormalSprite;

    // A button takes clicks while it is enabled and its collider (if any) is on; setting it switches the collider.
    public bool isEnabled
    {
        get
        {
            if (!enabled) return false;
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            if (isEnabled == value) return;
            Collider c = GetComponent<Collider>();
            if (c != null) c.enabled = value; else enabled = value;
            UpdateColor();
        }
    }

    protected override bool isColorEnabled { get { return isEnabled; } }

    // The sprite shown in the normal state: setting it changes the UISprite on the button's object.
    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite sp = GetComponent<UISprite>();
            if (sp != null) sp.spriteName = value;
        }
    }

    // How NGUI delivers a click (UICamera.Notify(go, "OnClick", null)): runs onClick when the button is enabled.
    public void OnClick()
    {
        if (current != null || !isEnabled) return;
        current = this;
        try { EventDelegate.Execute(onClick); }
        finally { current = null; }
    }
}

public class UIToggle : UIWidgetContainer
{
    public bool startsActive = false;

    bool mIsActive = true;
    bool mStarted = false;

    // Before Start the toggle reports (and Set changes) startsActive; Start then applies it.
    public bool value { get { return mStarted ? mIsActive : startsActive; } set { Set(value); } }

    void Start()
    {
        if (mStarted) return;
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive);
    }

    public void Set(bool state)
    {
        mIsActive = state;
        if (!mStarted) startsActive = state;
    }

    // A click flips the toggle.
    public void OnClick()
    {
        if (enabled) value = !value;
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public UILabel label;

    // As NGUI does, the typed text is shown on the input's label.
    public string value { get { return mValue; } set { mValue = value ?? ""; if (label != null) label.text = mValue; } }
}

public class UIPopupList : UIWidgetContainer
{
    // The list whose onChange is running.
    public static UIPopupList current;

    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] string mSelectedItem;

    // Selecting a different item runs onChange.
    public string value
    {
        get { return mSelectedItem; }
        set
        {
            if (mSelectedItem == value) return;
            mSelectedItem = value;
            UIPopupList old = current;
            current = this;
            try { EventDelegate.Execute(onChange); }
            finally { current = old; }
        }
    }
}

public class UIProgressBar : UIWidgetContainer
{
    [SerializeField] protected float mValue = 1f;

    public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UISlider : UIProgressBar
{
}
