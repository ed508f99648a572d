// Stand-in for PathologicalGames PoolManager (PoolManager, SpawnPoolsDict, SpawnPool): pools by name with real Spawn/Despawn bookkeeping.
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
    }

    // Pools by name; a missing name throws KeyNotFoundException, as in the library
    public class SpawnPoolsDict : Dictionary<string, SpawnPool> { }

    // Lives on the pool's GameObject; registers itself in Awake under poolName (default: object name without "Pool")
    public class SpawnPool : MonoBehaviour
    {
        public string poolName = "";
        public Dictionary<string, Transform> prefabs = new Dictionary<string, Transform>();

        class Entry { public Transform prefab, inst; public bool isSpawned; }
        readonly List<Entry> listEntry = new List<Entry>();

        void Awake()
        {
            if (poolName == "") poolName = gameObject.name.Replace("Pool", "");
            PoolManager.Pools[poolName] = this;
        }

        void OnDestroy()
        {
            SpawnPool pool;
            if (PoolManager.Pools.TryGetValue(poolName, out pool) && ReferenceEquals(pool, this)) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(Transform prefab) { return Spawn(prefab, null); }

        // Reuses a despawned instance of the same prefab or instantiates a new one; it keeps the prefab's local values under its parent
        public Transform Spawn(Transform prefab, Transform parent)
        {
            prefabs[prefab.name] = prefab;
            listEntry.RemoveAll(e => e.inst == null);
            Entry entry = listEntry.Find(e => !e.isSpawned && e.prefab == prefab);
            if (entry == null)
            {
                entry = new Entry { prefab = prefab, inst = ((GameObject)Object.Instantiate(prefab.gameObject)).transform };
                listEntry.Add(entry);
            }
            entry.isSpawned = true;
            Transform inst = entry.inst;
            inst.parent = parent != null ? parent : transform;
            inst.localPosition = prefab.localPosition;
            inst.localRotation = prefab.localRotation;
            inst.localScale = prefab.localScale;
            inst.gameObject.SetActive(true);
            inst.gameObject.BroadcastMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
            return inst;
        }

        public bool IsSpawned(Transform inst)
        {
            return listEntry.Exists(e => e.isSpawned && e.inst == inst);
        }

        // Deactivates the instance and keeps it under the pool for reuse
        public void Despawn(Transform inst)
        {
            Entry entry = listEntry.Find(e => e.isSpawned && e.inst == inst);
            if (entry == null)
            {
                Debug.LogError(poolName + ": " + (inst ? inst.name : "null") + " was not spawned by this pool");
                return;
            }
            entry.isSpawned = false;
            inst.gameObject.BroadcastMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
            inst.parent = transform;
            inst.gameObject.SetActive(false);
        }
    }
}
