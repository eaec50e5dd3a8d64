/// <summary>
/// Exposes fixed name suffixes ("_Lbl", "_Btn", "_Spr", "_Txr", "_Tog", "_Ipt", "_Drg") as static
/// read-only properties, so these strings come from one place.
/// </summary>
public class Suffix
{
    public static string Label
    {
        get { return "_Lbl"; }
    }

    public static string Button
    {
        get { return "_Btn"; }
    }

    public static string Sprite
    {
        get { return "_Spr"; }
    }

    public static string Texture
    {
        get { return "_Txr"; }
    }

    public static string Toggle
    {
        get { return "_Tog"; }
    }

    public static string Input
    {
        get { return "_Ipt"; }
    }

    public static string DragPanel
    {
        get { return "_Drg"; }
    }
}
