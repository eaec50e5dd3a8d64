// Stand-in for Path-o-logical's SpawnPool: a real pool over Instantiate and SetActive, holding its instances as children.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public class SpawnPool : MonoBehaviour
{
    /// <summary>Name the pool registers under in PoolManager.Pools; empty means the GameObject's name.</summary>
    public string poolName = string.Empty;

    // Spawned instances in spawn order (what Count and the indexer see), despawned ones ready for reuse,
    // and the prefab each instance was made from.
    private readonly List<Transform> spawned = new List<Transform>();
    private readonly List<Transform> despawned = new List<Transform>();
    private readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();

    public int Count { get { return spawned.Count; } }

    public Transform this[int index] { get { return spawned[index]; } }

    void Awake()
    {
        if (string.IsNullOrEmpty(poolName))
            poolName = gameObject.name;
        PoolManager.Pools[poolName] = this;
    }

    void OnDestroy()
    {
        SpawnPool registered;
        if (PoolManager.Pools.TryGetValue(poolName, out registered) && registered == this)
            PoolManager.Pools.Remove(poolName);
    }

    /// <summary>Spawns under the pool with the prefab's local position and rotation.</summary>
    public Transform Spawn(Transform prefab)
    {
        Transform inst = Take(prefab);
        inst.localPosition = prefab.localPosition;
        inst.localRotation = prefab.localRotation;
        return Activate(inst);
    }

    /// <summary>Spawns under the pool at a world position and rotation.</summary>
    public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
    {
        Transform inst = Take(prefab);
        inst.position = pos;
        inst.rotation = rot;
        return Activate(inst);
    }

    public void Despawn(Transform instance)
    {
        if (!spawned.Remove(instance))
        {
            Debug.LogWarning("SpawnPool " + poolName + ": " + (instance == null ? "null" : instance.name) + " was not spawned by this pool");
            return;
        }
        instance.gameObject.SetActive(false);
        instance.parent = transform;
        despawned.Add(instance);
    }

    public void DespawnAll()
    {
        foreach (Transform inst in spawned.ToArray())
            Despawn(inst);
    }

    // Reuses a despawned instance of the same prefab, else instantiates one; either way it is put under the pool.
    private Transform Take(Transform prefab)
    {
        Transform inst = null;
        for (int i = 0; i < despawned.Count; i++)
        {
            if (despawned[i] == null)
            {
                despawned.RemoveAt(i--);
            }
            else if (prefabOf[despawned[i]] == prefab)
            {
                inst = despawned[i];
                despawned.RemoveAt(i);
                break;
            }
        }
        if (inst == null)
        {
            inst = Instantiate(prefab);
            prefabOf[inst] = prefab;
        }
        inst.parent = transform;
        inst.localScale = prefab.localScale;
        return inst;
    }

    // Activates the instance and sends it OnSpawned, as the plug-in's broadcast did.
    private Transform Activate(Transform inst)
    {
        spawned.Add(inst);
        inst.gameObject.SetActive(true);
        foreach (MonoBehaviour mb in inst.GetComponentsInChildren<MonoBehaviour>())
        {
            // A base class's private OnSpawned gets the message too (a Missile's is its Bullet's).
            MethodInfo onSpawned = null;
            for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && onSpawned == null; t = t.BaseType)
                onSpawned = t.GetMethod("OnSpawned", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (onSpawned != null)
                onSpawned.Invoke(mb, null);
        }
        return inst;
    }
}
