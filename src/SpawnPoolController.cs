/*
 * Wraps a named pool for list rows. The pool is looked up by POOL_NAME on first use and cached,
 * rows are spawned from ListItemPrefab, and a UIGrid on the pool's object lays them out.
 */
using UnityEngine;
using System;

[Serializable]
public class SpawnPoolController
{
    public GameObject ListItemPrefab;

    private SpawnPool spawnPool;
    private UIGrid uiGrid;
    public string POOL_NAME = string.Empty;

    //다른 스크립트에서 쓸 수 있게
    public SpawnPool ListSpawnPool
    {
        get
        {
            if (spawnPool == null)
            {
                spawnPool = PoolManager.Pools[POOL_NAME];
            }

            return spawnPool;
        }
    }

    /// <summary>
    /// Scale is reset to one after each spawn. The result is null when the spawned row has no T
    /// component.
    /// </summary>
    public T CreateListItem<T>() where T : Component
    {
        //리소스 풀에서 복사하고... 
        GameObject uBoard = ListSpawnPool.Spawn(ListItemPrefab.transform).gameObject;

        uBoard.transform.localScale = Vector3.one;

        return uBoard.GetComponent<T>();
    }

    public void ListReposition()
    {
        // If no UIGrid is found, nothing is laid out and the lookup repeats on the next call.
        if (uiGrid == null)
        {
            uiGrid = PoolManager.Pools[POOL_NAME].GetComponent<UIGrid>();
            if (uiGrid != null)
            {
                uiGrid.Reposition();
            }
        }
        else
        {
            uiGrid.Reposition();
        }
    }

    public void DespawnAll()
    {
        ListSpawnPool.DespawnAll();
    }
}
