// Stand-in for the PoolManager package (namespace PathologicalGames): named pools, made on first use,
// that spawn active instances of a prefab.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly PoolTable Pools = new PoolTable();
    }

    public class PoolTable
    {
        private readonly Dictionary<string, PrefabPool> pools = new Dictionary<string, PrefabPool>();

        public PrefabPool this[string poolName]
        {
            get
            {
                if (!pools.TryGetValue(poolName, out PrefabPool pool))
                {
                    pool = pools[poolName] = new PrefabPool();
                }
                return pool;
            }
        }
    }

    public class PrefabPool
    {
        public Transform Spawn(Transform prefab)
        {
            Transform instance = Object.Instantiate(prefab);
            instance.gameObject.SetActive(true);
            return instance;
        }
    }
}
