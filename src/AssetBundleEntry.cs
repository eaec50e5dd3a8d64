using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[System.Serializable]
public class AssetBundleEntry
{    
    public string name = string.Empty;
    
    public List<PlatformAssetPair> platformToAsset = new List<PlatformAssetPair>();
    
    public AssetBundleEntry()
    {        
    }

    /// <summary>
    /// The first asset added names the entry. Each platform keeps one pair, and adding again
    /// replaces its asset.
    /// </summary>
    public void Add(Object obj, string platform)
    {
        if (name == string.Empty)
        {
            name = obj.name;
        }
        
        PlatformAssetPair pair = platformToAsset.FirstOrDefault(x => x.platform == platform);
        if (pair == null)
        {
            pair = new PlatformAssetPair();    
            platformToAsset.Add(pair);
        }        

        pair.platform = platform;
        pair.asset = obj;
    }

    public Object GetAssetForPlatform(string platform)
    {
        // Keeps the lookup from throwing when the list is null.
        if (platformToAsset == null)
        {
            platformToAsset = new List<PlatformAssetPair>();
        }

        PlatformAssetPair pair = platformToAsset.FirstOrDefault(x => x.platform == platform);
        // An unknown platform gives null.
        return pair == null ? null : pair.asset;
    }
}
