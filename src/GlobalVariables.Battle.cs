// The game's GlobalVariables, battle part: Load builds the battle's pools and caches its prefabs from the downloaded bundles; the getters hand the prefabs to the launchers and skills.
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public partial class GlobalVariables
{
    // Bundle asset names: numbered prefabs are named by their number ("Bullets/28", "ActiveSkills/3001").
    static readonly string BulletsBundle = "Bullets";
    static readonly string BulletModelsBundle = "BulletModels";
    static readonly string EffectsBundle = "Effects";
    static readonly string ActiveSkillsBundle = "ActiveSkills";
    static readonly string[] PoolNames = { ReadOnlyValues.BULLET_POOL_NAME, ReadOnlyValues.ENEMY_POOL_NAME, ReadOnlyValues.ITEM_POOL_NAME, ReadOnlyValues.SKILL_POOL_NAME, "HUD" };

    public bool IsLoaded { get; private set; }

    private List<voidDelNoArg> loadCompletedHandlers = new List<voidDelNoArg>();
    private Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();
    private List<SpawnPool> pools = new List<SpawnPool>();
    // Spawned effects by prefab; an effect switches itself off when done and is then reused.
    private static Dictionary<Transform, List<Transform>> effectInstances = new Dictionary<Transform, List<Transform>>();
    private Transform effectRoot;

    /// <summary>
    /// Runs once the battle bundles are downloaded: creates the battle pools under this object (so they live across
    /// scenes) and caches the fixed prefabs, then marks the data loaded and runs the waiting handlers.
    /// </summary>
    public IEnumerator Load()
    {
        if (IsLoaded)
            yield break;

        foreach (string poolName in PoolNames)
        {
            if (PoolManager.Pools.ContainsKey(poolName))
                continue;
            GameObject poolObj = new GameObject(poolName);
            poolObj.transform.parent = transform;
            pools.Add(poolObj.AddComponent<SpawnPool>());
        }
        effectRoot = new GameObject("Effects").transform;
        effectRoot.parent = transform;
        yield return null;

        Prop();
        HitEffect();
        SplittedBullet();
        Missile2();
        yield return null;

        IsLoaded = true;
        foreach (voidDelNoArg handler in loadCompletedHandlers)
            handler();
        loadCompletedHandlers.Clear();
    }

    public void AddLoadCompletedHandler(voidDelNoArg handler)
    {
        if (IsLoaded)
            handler();
        else
            loadCompletedHandlers.Add(handler);
    }

    // A prefab from a downloaded bundle, cached (until the bundle's assets are gone); null when the bundle has no such asset.
    private Transform Prefab(string bundleName, string assetName)
    {
        string key = bundleName + ":" + assetName;
        Transform prefab;
        if (!prefabs.TryGetValue(key, out prefab) || prefab == null)
        {
            GameObject go = ResourceManager.Instance.LoadAsset(bundleName, assetName, typeof(GameObject)) as GameObject;
            prefab = go != null ? go.transform : null;
            if (prefab != null)
                prefabs[key] = prefab;
        }
        return prefab;
    }

    public Transform Bullet(int idx) { return Prefab(BulletsBundle, idx.ToString()); }
    public Transform BulletModel(int idx) { return Prefab(BulletModelsBundle, idx.ToString()); }
    public Transform Effect(int idx) { return Prefab(EffectsBundle, idx.ToString()); }
    public Transform ActiveSkill(int skillId) { return Prefab(ActiveSkillsBundle, skillId.ToString()); }
    public Transform HitEffect() { return Prefab(EffectsBundle, "HitEffect"); }
    public Transform SplittedBullet() { return Prefab(BulletsBundle, "SplittedBullet"); }
    // The counter-attack missile of the plane's element, e.g. "Missile2" for element 2.
    public Transform Missile(PlayerPlaneData plane) { return Prefab(BulletsBundle, "Missile" + (int)plane.Elemental); }
    public Transform Missile2() { return Prefab(BulletsBundle, "Laser"); }
    // The propeller put on the title screen's planes.
    public Transform Prop() { return Prefab(BulletModelsBundle, "Prop"); }

    /// <summary>
    /// Shows the effect prefab at the position: an instance that has switched itself off is reused, else a new one is made.
    /// </summary>
    public static void SpawnEffect(Transform effectPrefab, Vector3 position)
    {
        if (effectPrefab == null)
            return;
        List<Transform> list;
        if (!effectInstances.TryGetValue(effectPrefab, out list))
            effectInstances[effectPrefab] = list = new List<Transform>();
        list.RemoveAll(t => t == null);

        Transform effect = list.Find(t => !t.gameObject.activeSelf);
        if (effect == null)
        {
            effect = Instantiate(effectPrefab, position, effectPrefab.rotation) as Transform;
            effect.parent = Instance.effectRoot;
            list.Add(effect);
        }
        effect.position = position;
        effect.gameObject.SetActive(true);
    }

    /// <summary>
    /// Clears the battle before leaving it: every pooled object goes back to its pool and running effects stop.
    /// </summary>
    public void DespawnAll()
    {
        foreach (SpawnPool pool in pools)
        {
            if (pool != null)
                pool.DespawnAll();
        }
        foreach (List<Transform> list in effectInstances.Values)
        {
            foreach (Transform effect in list)
            {
                if (effect != null)
                    effect.gameObject.SetActive(false);
            }
        }
    }
}
