/*
 * Configures an enemy health bar. SetElemental swaps the element icon sprite by name. SetWidth
 * resizes the icon, background and foreground together, so both bars stay a fixed amount narrower
 * than the icon.
 */
using UnityEngine;

public class EnemyHpBar : MonoBehaviour
{
    private static readonly string RedSpriteName = "enomy_health_red";
    private static readonly string BlueSpriteName = "enomy_health_blue";
    private static readonly string GreenSpriteName = "enomy_health_green";
    private static readonly string PurpleSpriteName = "enomy_health_puppy";
    private static readonly string YellowSpriteName = "enomy_health_yellow";
    private static readonly string NoneSpriteName = "enomy_health_none";

    public UISprite elementalSprite = null;
    public UISprite Background = null;
    public UISprite Foreground = null;

    public void SetElemental(Elemental elemental)
    {
        if (elemental == Elemental.None)
        {
            elementalSprite.spriteName = NoneSpriteName;
        }
        else if (elemental == Elemental.Red)
        {
            elementalSprite.spriteName = RedSpriteName;
        }
        else if (elemental == Elemental.Blue)
        {
            elementalSprite.spriteName = BlueSpriteName;
        }
        else if (elemental == Elemental.Green)
        {
            elementalSprite.spriteName = GreenSpriteName;
        }
        else if (elemental == Elemental.Yellow)
        {
            elementalSprite.spriteName = YellowSpriteName;
        }
        else if (elemental == Elemental.Purple)
        {
            elementalSprite.spriteName = PurpleSpriteName;
        }
        else
        {
            // A value not listed above leaves the previous sprite in place.
            DebugEx.LogError("unknown elemental");
        }
    }

    public void SetWidth(int width)
    {
        // The icon width is the input with a floor of 50, and the bars are 30 narrower with a
        // floor of 20. An input of 200 gives 200 and 170, while 30 gives 50 and 20.
        width = Mathf.Max(0, width - 50);
        elementalSprite.width = width + 50;
        Background.width = width + 20;
        Foreground.width = width + 20;
    }
}
