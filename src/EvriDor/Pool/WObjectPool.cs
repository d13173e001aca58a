using System.Collections.Generic;
using UnityEngine;
using EvriDor.Managers;

namespace EvriDor.Pool
{
    /// <summary>
    /// Holds the prefabs and the objects made from them that were given back.
    /// </summary>
    public class WObjectPool : WSingleton<WObjectPool>
    {
        public List<GameObject> prefabs;
        private readonly List<GameObject> recycled = new List<GameObject>();

        public Transform GetPrefab(string name)
        {
            return prefabs.Find(prefab => prefab.name == name).transform;
        }

        /// <summary>
        /// An active object of the prefab of that name, a recycled one first, kept under the pool.
        /// </summary>
        public GameObject GetObj(string name)
        {
            GameObject obj = recycled.Find(item => item.name == name);
            if (obj != null)
            {
                recycled.Remove(obj);
            }
            else
            {
                obj = Instantiate(GetPrefab(name)).gameObject;
                obj.name = name;
            }
            obj.transform.SetParent(transform);
            obj.SetActive(true);
            return obj;
        }

        public void RecycleObj(GameObject obj)
        {
            obj.SetActive(false);
            recycled.Add(obj);
        }
    }
}
