/*
 * Chooses a localized sprite for an NGUI-style UISprite and lazily loads numbered prefabs from an
 * asset bundle. LanguageSprite runs once in Start. It first looks for an explicit per-language
 * entry, and otherwise builds a sprite name from a base name plus a language postfix. PrefabData
 * turns an index into a bundle item name and loads it through ResourceManager. It caches each
 * loaded Transform by index, so later calls skip the bundle.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class LanguageSpriteData
{
    public Language Language;
    public string spriteName;
    public int width;
    public int height;
}

/// <summary>
/// Serialized per-language overrides come first in SetSprite. When one matches, its name and size
/// are applied as given, with no pixel-perfect resize.
/// </summary>
[RequireComponent( typeof( UISprite ) )]
public class LanguageSprite : MonoBehaviour
{
    public List<LanguageSpriteData> sprites;
    public string spriteName;
    // Use this for initialization
    void Start()
    {
        SetSprite();
    }

    private void SetSprite()
    {
        UISprite tempSprite = GetComponent<UISprite>();
        if ( tempSprite == null )
            return;

        for ( int i = 0; i < sprites.Count; i++ )
        {
            if ( sprites[i].Language == LanguageData.Language )
            {
                tempSprite.spriteName = sprites[i].spriteName;
                tempSprite.width = sprites[i].width;
                tempSprite.height = sprites[i].height;
                return;
            }
        }

        // Fallback naming: a base name "icon" and a postfix "kr" give "icon_kr". The atlas is then
        // checked for that exact name.
        string spriteName = string.Format( "{0}_{1}", this.spriteName, LanguageData.PostFix() );
        if ( tempSprite.atlas.GetSprite( spriteName ) == null )
        {
            // If the current language has no sprite in the atlas, the Japanese-postfixed name is
            // used instead. That name is assigned without checking that it exists.
            spriteName = string.Format( "{0}_{1}", this.spriteName, LanguageData.PostFix( Language.Japanese ) );
        }
        tempSprite.spriteName = spriteName;
        // Sizes the widget from the chosen sprite's own dimensions, because the fallback path has
        // no stored width or height.
        tempSprite.MakePixelPerfect();
    }
}

public class PrefabData
{
    public string bundleName;
    public string bundleItemPrefix;
    public int prefabCount;
    /// <summary>
    /// Cache of loaded prefab roots keyed by item index. Failed loads are not stored, so they are
    /// retried on the next call.
    /// </summary>
    public Dictionary<int,Transform> tms = new Dictionary<int,Transform>();

    public PrefabData( string aBundleName, string aBundleItemPrefix, int prefabCount )
    {
        this.bundleName = aBundleName;
        this.bundleItemPrefix = aBundleItemPrefix;
        this.prefabCount = prefabCount;
    }

    public Transform GetRandom()
    {
        // Random.Range with int arguments excludes the upper bound, so the result is
        // 0..prefabCount-1. With prefabCount 0 the range check in Load returns null.
        return Load(UnityEngine.Random.Range(0,prefabCount));
    }

    public Transform Load( int idx )
    {
        if( idx < 0 || idx >= prefabCount ) return null;
        if( tms.ContainsKey( idx ) ) return tms[idx];

        // Item names pad the index to two digits: prefix "rock" and idx 7 give "rock07", and idx
        // 12 gives "rock12".
        GameObject obj = ResourceManager.Instance.LoadAsset(bundleName, string.Format("{0}{1:00}", bundleItemPrefix, idx), typeof(GameObject)) as GameObject;
        if( obj == null )
        {
            DebugEx.Log( string.Format("Error: cannot load {0}{1:00} in {2}",bundleItemPrefix, idx, bundleName) );
            return null;
        }
        tms[idx] = obj.transform;

        if( tms[idx] == null ) DebugEx.Log("Error: cannot load PrefabData.");
        return tms[idx];
    }

    public Transform Load( string aBundleItemPrefix, int idx )
    {
        if( idx < 0 || idx >= prefabCount ) return null;
        // The cache key is the index alone. A cached entry for this index is returned whatever
        // prefix was passed.
        if( tms.ContainsKey( idx ) ) return tms[idx];

        GameObject obj = ResourceManager.Instance.LoadAsset( bundleName, string.Format( "{0}{1:00}", aBundleItemPrefix, idx ), typeof( GameObject ) ) as GameObject;
        if( obj == null ) return null;
        tms[idx] = obj.transform;

        return tms[idx];
    }

    public IEnumerator LoadPrefabs()
    {
        yield return null;
    }
}
