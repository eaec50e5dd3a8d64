/*
 * Tests check the Steam licence start and the SpawnPool-backed list items outside Steam and with
 * no prefabs loaded.
 */
using System;
using UnityEngine;
using Xunit;

// Plug-in stand-ins: the Steam licence check and the object pools.
public class PluginTests
{
    [Fact]
    public void SteamStartWithoutSteamEndsInTheQuitPath()
    {
        Harness.Boot();
        EngineHost.LoadScene("SteamLogin");
        EngineHost.RunFrames(5);

        // SteamManager is found by name in the game assembly through reflection, and Initialized
        // is read as a static property.
        Type steamManager = typeof(LoginUI).Assembly.GetType("SteamManager");
        Assert.False((bool)steamManager.GetProperty("Initialized").GetValue(null));
        Assert.True(CommonPopup.Instance.Show);
        Assert.False(EngineHost.QuitRequested);
        CommonPopup.Instance.ClickedConfirmBtn();
        // The quit request comes only from confirming the popup, not from the failed start itself.
        Assert.True(EngineHost.QuitRequested);
    }

    [Fact]
    public void PoolHandsOutTakesBackAndReusesAnInstance()
    {
        Harness.Boot();
        GameObject poolObject = new GameObject("ListPool");
        poolObject.AddComponent<SpawnPool>();
        GameObject prefab = new GameObject("Row");
        prefab.AddComponent<UILabel>();
        // POOL_NAME matches the pool object's name; new rows end up parented under that object.
        SpawnPoolController controller = new SpawnPoolController { ListItemPrefab = prefab, POOL_NAME = "ListPool" };

        UILabel row = controller.CreateListItem<UILabel>();
        Assert.NotSame(prefab, row.gameObject);
        Assert.Same(poolObject.transform, row.transform.parent);
        Assert.Equal(1, controller.ListSpawnPool.Count);

        controller.DespawnAll();
        Assert.Equal(0, controller.ListSpawnPool.Count);
        // Despawning deactivates the row and empties ListSpawnPool but keeps the instance.
        Assert.False(row.gameObject.activeSelf);

        UILabel again = controller.CreateListItem<UILabel>();
        // The next request hands back the same deactivated row, active again.
        Assert.Same(row, again);
        Assert.True(again.gameObject.activeSelf);
    }
}
