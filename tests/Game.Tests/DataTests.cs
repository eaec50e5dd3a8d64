/*
 * Checks the data every panel reads after login: table lookups from the Infoz bundle and their
 * null answers outside a table, LanguageData lookup and formatting with an empty answer for
 * unknown keys, and ResourceManager keeping one bundle per name when its download runs twice.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The tables, bundles and strings that every panel reads.
public class DataTests
{
    [Fact]
    public void LoginLoadsTheTablesFromTheInfozBundle()
    {
        Harness.LoginToMainMenu();

        PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(1);
        Assert.Equal(3, card.nElementalType);
        Assert.Equal("001_00", card.szGirlTexture);
        Assert.Equal(1, GameData.missions.GetMission(1, 2).nIdx);
        Assert.Equal(2, GameData.missions.GetMission(1, 2).nNextIdx);
        Assert.Equal(20, GameData.shops.BuyInventoryPrice);

        // Outside a table the wrappers answer null.
        Assert.Null(GameData.playingCards.GetPlayingCard(GameData.playingCards.Size));
        Assert.Null(GameData.playingCards.GetPlayingCard(-1));
        Assert.Null(GameData.missions.GetMission(-1));
        Assert.Null(GameData.missions.GetMission(99, 1));
    }

    [Fact]
    public void UIStringAnswersLoadedKeysFormatsAndEmptyForUnknown()
    {
        Harness.LoginToMainMenu();

        Assert.Equal("Lv.{0}", LanguageData.UIString(LanguageKey.Main_Level_Format));
        Assert.Equal("Lv.5", LanguageData.UIString(LanguageKey.Main_Level_Format, 5));
        // Name keys are formatted before the lookup, as the mission titles are.
        Assert.Equal("Escort", LanguageData.MissionNameString(string.Format(LanguageKey.Mission_x_y, 1, 2)));
        Assert.Equal(string.Empty, LanguageData.UIString("No_Such_Key"));
        Assert.Equal(string.Empty, LanguageData.UIString("No_Such_Key", 1));
    }

    [Fact]
    public void ResourceManagerDownloadsABundleOnceAndServesTheCachedOne()
    {
        Harness.Boot();
        ResourceManager rm = ResourceManager.Instance;
        // Reads the ResourceManager's private bundleDict through Harness.Field to see which
        // bundles are loaded.
        Dictionary<string, AssetBundle> bundles = Harness.Field<Dictionary<string, AssetBundle>>(rm, "bundleDict");
        Assert.False(bundles.ContainsKey("Infoz3"));

        IEnumerator first = rm.DownloadInfozBundle();
        // The coroutine is run to its end on this thread by MoveNext alone, with no engine frames
        // in between.
        while (first.MoveNext()) { }
        AssetBundle bundle = bundles["Infoz3"];

        // The second caller's download ends at once and the first bundle stays in use.
        Assert.False(rm.DownloadInfozBundle().MoveNext());
        Assert.Same(bundle, bundles["Infoz3"]);
        // LoadAsset finds the asset by bundle name and asset name in the bundle that was kept.
        Assert.NotNull(rm.LoadAsset("Infoz3", "ShopInfoz", typeof(ShopInfoz)) as ShopInfoz);
    }
}
