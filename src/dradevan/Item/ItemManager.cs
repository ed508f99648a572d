/*
 * Holds the shared state for items and releases them to the pool. ins, the pool name and the group
 * counter are set in OnSpawned. Start then caches the pool transform that released items are
 * parented to, so it relies on OnSpawned having run first. AddNode2Buff and AddNode2BuffByTime
 * decide whether an item may leave, and when. Bosses that are still alive and HJ_Eye enemies stay
 * unless the release is forced. The manager also tracks moving items, and spawns single items set
 * to road height.
 */
using PathologicalGames;
using System.Collections.Generic;
using dradevan;
using UnityEngine;
using dradevan.Item;
using dradevan.Road;
namespace dradevan.Item
{
    public class ItemManager : MonoBehaviour
    {

        const int iDeleteWaitTime = 1;
        public static ItemManager ins;
        Transform transBuffParent;
        public List<ItemMove> listMoveItem = new List<ItemMove>();
        public static string strPoolName = string.Empty;
        public GameObject objTempRootParent;
        /// <summary>
        /// Next index given to a random ItemGroupNode by SetRandomInfo; reset to 0 each time the
        /// manager is spawned.
        /// </summary>
        public static int iGroupNodeIndex = 0;
        void Start()
        {
            // strPoolName must already be set by OnSpawned, or the lookup uses an empty name.
            SpawnPool sPool = PoolManager.Pools[strPoolName];
            if (sPool != null)
            {
                transBuffParent = sPool.transform;
            }
        }
        void OnSpawned()
        {
            ins = this;
            iGroupNodeIndex = 0;
            strPoolName = Enum_PoolName.Item.ToString();

        }
        void OnDespawned()
        {
            CancelInvoke();
        }

        /// <summary>
        /// Gives the mover a callback to this list, which ItemNode.OnDespawned calls to remove it
        /// before destroying the ItemMove component.
        /// </summary>
        public void AddMoveItem(ItemMove node)
        {
            node.OnRemoveMoveItem = RemoveMoveItem;
            listMoveItem.Add(node);
        }
        void RemoveMoveItem(ItemMove node)
        {
            listMoveItem.Remove(node);
        }
        public static Transform GetItem(string name, Enum_PrefabType type, Transform parent)
        {
            return ObjectManager.LoadPrefab(strPoolName, name, parent);
        }
        /// <summary>
        /// Releases one item after delayTime. Without forceDelete, any of the listed bosses stays
        /// until isBossDead is true, and HJ_Eye never leaves. Other item types always go to the
        /// pool parent cached in Start.
        /// </summary>
        public static void AddNode2BuffByTime(ItemNode node, float delayTime, bool forceDelete)
        {
            if (node.type == Enum_ItemType.Enemy)
            {
                if (!forceDelete)
                {
                    switch (node.enemyType)
                    {
                        case Enum_EnemyType.Boss_ZhutianTongzi:
                        case Enum_EnemyType.Boss_DuMoJiang:
                        case Enum_EnemyType.Boss_ZhutianTongzi2:
                        case Enum_EnemyType.Boss_ZhutianTongzi3:
                        case Enum_EnemyType.Boss_DuMoJiang2:
                        case Enum_EnemyType.Boss_DuMoJiang3:
                        case Enum_EnemyType.Endless_Boss_ZhutianTongzi:
                        case Enum_EnemyType.Endless_Boss_ZhutianTongzi2:
                        case Enum_EnemyType.Endless_Boss_ZhutianTongzi3:
                        case Enum_EnemyType.Endless_Boss_DuMoJiang:
                        case Enum_EnemyType.Endless_Boss_DuMoJiang2:
                        case Enum_EnemyType.Endless_Boss_DuMoJiang3:
                            if (!node.isBossDead)
                            {
                                return;
                            }
                            break;
                        case Enum_EnemyType.HJ_Eye:
                            return;
                    }
                }

            }
            ObjectManager.Destroy(strPoolName, node.transform, ItemManager.ins.transBuffParent, delayTime);
        }
        /// <summary>
        /// Like AddNode2BuffByTime, but only Boss_ZhutianTongzi waits for isBossDead. The delay is
        /// chosen, not passed in: 0 when destroyNow, 3 for enemies and 1 for anything else.
        /// </summary>
        public static void AddNode2Buff(ItemNode node, bool destroyNow, bool forceDelete)
        {
            if (node.type == Enum_ItemType.Enemy)
            {
                if (!forceDelete)
                {
                    switch (node.enemyType)
                    {
                        case Enum_EnemyType.Boss_ZhutianTongzi:
                            if (!node.isBossDead)
                            {
                                return;
                            }
                            break;
                        case Enum_EnemyType.HJ_Eye:
                            return;
                    }
                }

            }

            int iTime = 1;
            if (destroyNow)
            {
                iTime = 0;
            }
            else if (node.type == Enum_ItemType.Enemy)
            {
                iTime *= 3;
            }
            ObjectManager.Destroy(strPoolName, node.transform, ItemManager.ins.transBuffParent, iTime);
        }

        /// <summary>
        /// Applies AddNode2Buff to each node without forcing, so living bosses and HJ_Eye stay.
        /// </summary>
        public static void AddNodes2Buff(ItemNode[] nodes, bool destroyNow)
        {
            for (int i = 0; i < nodes.Length; i++)
            {
                AddNode2Buff(nodes[i], destroyNow, false);

            }
        }

        /// <summary>
        /// Staggers the releases: node i leaves after startDelay + i*deltaTime. With 0.1 and 0.1,
        /// four nodes leave at 0.1, 0.2, 0.3 and 0.4.
        /// </summary>
        public static void AddNodes2BuffAutoTime(ItemNode[] nodes, float startDelay, float deltaTime)
        {
            float fTotalTime = startDelay;

            for (int i = 0; i < nodes.Length; i++)
            {
                AddNode2BuffByTime(nodes[i], fTotalTime, false);

                fTotalTime += deltaTime;

            }
        }

        /// <summary>
        /// Spawns an item outside any group, hence isHaveGroup false. When a player exists, the
        /// item moves to world x=0, z=0 and is raised so its bottom point sits on the player's
        /// current road node. With the item at y 5, its bottom point at 4.5 and the road at 10, the
        /// offset is 0.5 and the new y is 10.5. Callers set x and z afterwards.
        /// </summary>
        public static ItemNode CreateSingleItem(string itemName)
        {
            Transform tempItem = GetItem(itemName, Enum_PrefabType.Item, ins.transform);
            ItemNode node = null;
            if (tempItem)
            {
                node = tempItem.GetComponent<ItemNode>();
                if (node != null)
                {
                    if (PlayerManager.ins != null)
                    {
                        Vector3 v3OldPos = node.transBottomPoint.position;
                        Vector3 v3DPosOrg = node.transform.position - v3OldPos;
                        Vector3 v3Pos = Vector3.zero;
                        v3Pos.y = PlayerManager.ins.currentRoadNode.transform.position.y + v3DPosOrg.y;
                        node.transform.position = v3Pos;
                    }

                    node.isHaveGroup = false;
                }
            }
            return node;
        }

        /// <summary>
        /// Finds every active EnemyListManager in the scene and has each one reorder its enemies.
        /// </summary>
        public static void AdjustEnemyPosition()
        {
            EnemyListManager[] enemyListManages = GameObject.FindObjectsOfType<EnemyListManager>();

            for (int i = 0, length = enemyListManages.Length; i < length; i++)
            {
                enemyListManages[i].SortEnemy();
            }
        }
    }
}
