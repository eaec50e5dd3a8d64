// Replacement for NGUI's UIBasicSprite, UISprite, UITexture, UIAtlas, UISpriteData and UISpriteAnimation: sprites keep their atlas, sprite name, fill and texture.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
    public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
    [SerializeField] protected float mFillAmount = 1f;
    [SerializeField] protected bool mInvert = false;

    /// <summary>
    /// These setters, and those of UISprite and UITexture, only store the value. NGUI's setters
    /// also mark the widget as changed so it is redrawn.
    /// </summary>
    public Type type { get { return mType; } set { mType = value; } }
    public FillDirection fillDirection { get { return mFillDirection; } set { mFillDirection = value; } }
    public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
    public bool invert { get { return mInvert; } set { mInvert = value; } }
}

// A sprite's entry in an atlas.
[System.Serializable]
public class UISpriteData
{
    public string name = "Sprite";
    public int width = 0;
    public int height = 0;
}

// An atlas: the list of its sprites (filled from the atlas prefab's data).
public class UIAtlas : MonoBehaviour
{
    public List<UISpriteData> spriteList = new List<UISpriteData>();

    public UISpriteData GetSprite(string name)
    {
        if (string.IsNullOrEmpty(name)) return null;
        foreach (UISpriteData sd in spriteList)
            if (sd != null && sd.name == name) return sd;
        return null;
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] UIAtlas mAtlas;
    [SerializeField] string mSpriteName;

    public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }

    public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }

    // Sizes the sprite to its atlas entry.
    public void MakePixelPerfect()
    {
        // Every type is sized to the bare entry size here. NGUI skips Tiled sprites and adds the
        // entry's padding, scaled by pixelSize.
        UISpriteData sd = mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
        if (sd != null && sd.width > 0 && sd.height > 0) SetDimensions(sd.width, sd.height);
    }
}

public class UITexture : UIBasicSprite
{
    [SerializeField] Texture mTexture;
    [SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);

    public Texture mainTexture { get { return mTexture; } set { mTexture = value; } }

    public Rect uvRect { get { return mRect; } set { mRect = value; } }
}

// Flips the UISprite on its object through the atlas sprites whose names start with namePrefix, in name order, framesPerSecond a second.
public class UISpriteAnimation : MonoBehaviour
{
    public int framesPerSecond = 30;
    public bool loop = true;

    [SerializeField] string mPrefix = "";

    UISprite mSprite;
    float mDelta = 0f;
    int mIndex = 0;
    bool mActive = true;
    List<string> mSpriteNames = new List<string>();

    public string namePrefix { get { return mPrefix; } set { if (mPrefix != value) { mPrefix = value; RebuildSpriteList(); } } }

    public bool isPlaying { get { return mActive; } }

    void Start() { RebuildSpriteList(); }

    void Update()
    {
        if (mActive && mSpriteNames.Count > 1 && framesPerSecond > 0)
        {
            mDelta += Time.unscaledDeltaTime;
            float rate = 1f / framesPerSecond;
            while (rate < mDelta)
            {
                mDelta = (rate > 0f) ? mDelta - rate : 0f;
                if (++mIndex >= mSpriteNames.Count)
                {
                    mIndex = 0;
                    mActive = loop;
                }
                if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
                else break;
            }
        }
    }

    void RebuildSpriteList()
    {
        if (mSprite == null) mSprite = GetComponent<UISprite>();
        mSpriteNames.Clear();
        if (mSprite != null && mSprite.atlas != null)
        {
            foreach (UISpriteData sd in mSprite.atlas.spriteList)
                if (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix)) mSpriteNames.Add(sd.name);
            // Names are sorted ordinally here. NGUI sorts them with the default culture-aware
            // string order.
            mSpriteNames.Sort(System.StringComparer.Ordinal);
        }
    }

    public void Play() { mActive = true; }

    public void Pause() { mActive = false; }

    public void ResetToBeginning()
    {
        mActive = true;
        mIndex = 0;
        mDelta = 0f;
        if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
    }
}
