/*
 * Singleton component that picks a font and a label outline effect for the current language and
 * keeps them in public fields for other code to read. Awake registers the instance, and LoadFont,
 * called later, loads the chosen font through ChangeFont.
 */
using UnityEngine;

public class FontManager : MonoBehaviour
{
    public Font Font;
    public UILabel.Effect Effect;

    /// <summary>
    /// Set by whichever FontManager ran Awake last; a later one replaces it.
    /// </summary>
    private static FontManager instance = null;

    public static FontManager Instance
    {
        get { return instance; }
    }

    void Awake()
    {
        instance = this;
    }

    public void LoadFont()
    {

        // 각 타파이별로 폰트 변경
        switch (LanguageData.Language)
        {
            case Language.Japanese:
                ChangeFont("mplus-1p-black");
                this.Effect = UILabel.Effect.Outline;
                break;
            case Language.Turkey:
                ChangeFont("mplus-1p-black");
                this.Effect = UILabel.Effect.Outline;
                break;
            case Language.Thai:
                ChangeFont("NotoSansCJKsc-Black");
                // Thai uses the default font and differs only in its Outline8 effect.
                this.Effect = UILabel.Effect.Outline8;
                break;
            default:
                ChangeFont("NotoSansCJKsc-Black");
                this.Effect = UILabel.Effect.Outline;

                break;
        }


    }

    public void ChangeFont(string fontName)
    {
        // If the asset is missing, the error is logged and Font keeps its previous value, while
        // LoadFont still updates Effect.
        Font font = ResourceManager.Instance.LoadAsset("Fonts", fontName, typeof(Font)) as Font;

        if (font == null)
        {
            DebugEx.LogError("can't find font : " + fontName);
            return;
        }

        Font = font;
    }
}
