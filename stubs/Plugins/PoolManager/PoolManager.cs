// Stand-in for Path-o-logical's PoolManager: the static registry of SpawnPools by name.
using System.Collections.Generic;

public static class PoolManager
{
    /// <summary>Every live SpawnPool, added in its Awake under its poolName.</summary>
    public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}
