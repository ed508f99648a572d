/*
 * Wraps PathologicalGames pools looked up by name. LoadPrefab takes the pool's preloaded prefab or
 * falls back to Resources, spawns it and names the instance after the prefab. The Destroy
 * overloads all funnel into the parentAfter version, which despawns pooled instances now or after
 * a delay and destroys anything the pool did not spawn. A missing pool logs a warning, and
 * LoadPrefab then returns null.
 */
using UnityEngine;
using System.Collections;
using PathologicalGames;

/// <summary>
/// 对象池的统一入口: 按池名从池里生成预设, 用完回收到池里.
/// 预设先取池里预载的, 没有就从 Resources "Prefabs/池名/预设名" 读; 都没有返回 null.
/// </summary>
public class ObjectManager
{
    public static Transform LoadPrefab(string poolName, string prefabName, Transform parent = null)
    {
        SpawnPool pool = GetPool(poolName);
        if (pool == null)
        {
            return null;
        }
        Transform prefab = pool.prefabs.ContainsKey(prefabName) ? pool.prefabs[prefabName] : null;
        if (prefab == null)
        {
            GameObject obj = Resources.Load("Prefabs/" + poolName + "/" + prefabName) as GameObject;
            if (obj == null)
            {
                Debug.LogWarning("ObjectManager: 没有预设 " + poolName + "/" + prefabName);
                return null;
            }
            prefab = obj.transform;
        }
        //挂到父节点下(为空时挂在池下), 保持预设自己的本地坐标
        Transform trans = pool.Spawn(prefab, parent);
        // Sets the instance name to prefabName whatever name the spawned object had.
        trans.name = prefabName;
        return trans;
    }

    public static void Destroy(string poolName, Transform trans, float delay = 0f)
    {
        Destroy(poolName, trans, null, delay);
    }

    /// <summary>
    /// isBackToPool: 回收后挂回池的节点下(不再跟着原来的父节点)
    /// </summary>
    public static void Destroy(string poolName, Transform trans, float delay, bool isBackToPool)
    {
        SpawnPool pool = GetPool(poolName);
        // Without a pool, parentAfter is null and the next overload destroys the object outright.
        Destroy(poolName, trans, isBackToPool && pool != null ? pool.transform : null, delay);
    }

    /// <summary>
    /// 回收到池(延时 delay 秒), 回收后挂到 parentAfter 下; 不是池里生成的就直接销毁
    /// </summary>
    public static void Destroy(string poolName, Transform trans, Transform parentAfter, float delay = 0f)
    {
        if (trans == null)
        {
            return;
        }
        SpawnPool pool = GetPool(poolName);
        if (pool == null || !pool.IsSpawned(trans))
        {
            // Object.Destroy also takes the delay, so objects the pool did not spawn honour it
            // too.
            Object.Destroy(trans.gameObject, delay);
        }
        else if (delay > 0f)
        {
            pool.StartCoroutine(DespawnDelay(pool, trans, parentAfter, delay));
        }
        else
        {
            Despawn(pool, trans, parentAfter);
        }
    }

    static IEnumerator DespawnDelay(SpawnPool pool, Transform trans, Transform parentAfter, float delay)
    {
        yield return new WaitForSeconds(delay);
        // The object may have been destroyed or despawned by other code during the wait; both
        // checks stop a second despawn.
        if (trans != null && pool.IsSpawned(trans))
        {
            Despawn(pool, trans, parentAfter);
        }
    }

    static void Despawn(SpawnPool pool, Transform trans, Transform parentAfter)
    {
        pool.Despawn(trans);
        if (parentAfter != null)
        {
            // Reparenting runs after Despawn, so the object ends up under parentAfter instead of
            // where the despawn left it.
            trans.parent = parentAfter;
        }
    }

    static SpawnPool GetPool(string poolName)
    {
        if (string.IsNullOrEmpty(poolName) || !PoolManager.Pools.ContainsKey(poolName))
        {
            Debug.LogWarning("ObjectManager: 没有对象池 " + poolName);
            return null;
        }
        return PoolManager.Pools[poolName];
    }
}
