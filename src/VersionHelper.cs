/*
 * Reads an integer from the text resource named by versionPath once, caches it and returns it from
 * GetVersion. GetVersionInfo joins the major version with a fixed tag, e.g. "37_G_JP_01".
 */
using UnityEngine;

public class VersionHelper
{
    public static readonly int ClientMajorVersion = 37;
    public static readonly int ClientMinorVersion;

    static readonly string versionPath = "version";
    static bool loaded = false;
    static int version = 0;

    public static void Init()
    {
        if (loaded)
            return;

        loaded = true;

        TextAsset asset = Resources.Load(versionPath) as TextAsset;
        // int.Parse throws when the text is not an integer.
        version = int.Parse(asset.text);
    }

    public static int GetVersion()
    {
        if (!loaded)
            Init();

        return version;
    }

    public static string GetVersionInfo() {

        string versionInfo = string.Empty;

        versionInfo = string.Format("{0}_{1}", ClientMajorVersion, "G_JP_01");
        return versionInfo;
    }
}
