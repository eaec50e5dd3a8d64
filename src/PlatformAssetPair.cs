using UnityEngine;

/// <summary>
/// A platform is matched by exact string comparison.
/// </summary>
[System.Serializable]
public class PlatformAssetPair
{
    public string platform;
    public Object asset;
}
