// Replacement for NGUI's UILabel and NGUIText: a label keeps its text, font, size, alignment and effect, and measures its printed size.
using UnityEngine;

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }
}

public class UILabel : UIWidget
{
    public enum Effect { None, Shadow, Outline, Outline8 }

    [SerializeField] string mText = "";
    [SerializeField] int mFontSize = 16;
    [SerializeField] Font mTrueTypeFont;
    [SerializeField] Effect mEffectStyle = Effect.None;
    [SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

    public string text { get { return mText; } set { mText = value ?? ""; } }

    public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

    public Font trueTypeFont { get { return mTrueTypeFont; } set { mTrueTypeFont = value; } }

    public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }

    public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

    // Game-specific addition (not in stock NGUI): applies the language's font and outline effect from FontManager.
    public void SetFont()
    {
        FontManager fm = FontManager.Instance;
        if (fm == null) return;
        if (fm.Font != null) trueTypeFont = fm.Font;
        effectStyle = fm.Effect;
    }

    // Size of the text as printed: the widest line by the lines' count. There are no glyph metrics here,
    // so a character is half the font size wide, a full-width (CJK) one the whole font size; [..] colour codes print nothing.
    public Vector2 printedSize
    {
        get
        {
            float widest = 0f, line = 0f;
            int lines = 1;
            string s = mText;
            for (int i = 0; i < s.Length; ++i)
            {
                char c = s[i];
                if (c == '\n') { if (line > widest) widest = line; line = 0f; ++lines; continue; }
                if (c == '[')
                {
                    int end = s.IndexOf(']', i);
                    if (end > i && end - i <= 8) { i = end; continue; }
                }
                line += c >= 0x1100 ? mFontSize : mFontSize * 0.5f;
            }
            if (line > widest) widest = line;
            return new Vector2(widest, s.Length == 0 ? 0f : lines * mFontSize);
        }
    }
}
