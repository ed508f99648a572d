/*
 * Places a pooled group of items along the road from a cached data file and frees them again once
 * the player has passed. There are two ways in. ParseStream reads a stored group (name, index,
 * length), sizes the trigger box at once and caches the data. Create and SetRandomInfo number a
 * spawned group from a shared counter and load it straight away. LoadData then builds the items
 * under a "TempRoot" child, polling while the data is still loading. The trigger box drives the
 * rest: entering reports the index to scriptItemGroup, and leaving calls DestroyChildren, which
 * returns the items to the pool with staggered delays.
 */
using PathologicalGames;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Event;
using dradevan.Item;
using dradevan.Road;

namespace dradevan.Item
{
    public class ItemGroupNode : MonoBehaviour
    {
        /// <summary>
        /// Length of the group along local z. It comes from the stream, or LoadItemGroup writes it
        /// back through ref, and SetCollider sizes the trigger box from it.
        /// </summary>
        public int iLength;
        public int iIndex;
        string strFileName;
        public ItemGroup scriptItemGroup;
        /// <summary>
        /// Set before the data lookup in LoadData, so a second call returns at once even when the
        /// first found no data.
        /// </summary>
        public bool isLoadData;
        public bool isDestroy;
        public List<EventNode> listEvent;
        /// <summary>
        /// Parent of the items built by InitItemByBuffer. OnSpawned only drops the reference; the
        /// object stays as a child, and ShowAllItem finds it by name.
        /// </summary>
        GameObject objTempRoot;
        public int iConnectStraightRelease;
        bool isRandomGroup;
        /// <summary>
        /// Count of player exits a random group must see before DestroyChildren frees its items;
        /// each exit takes one off it.
        /// </summary>
        public int iConnectRoadNum;
        void Start()
        {

        }

        /// <summary>
        /// Pooled objects keep their fields between uses, so the per-use flags are reset here.
        /// isLoadData and iConnectRoadNum are not reset.
        /// </summary>
        void OnSpawned()
        {
            if (objTempRoot)
            {
                objTempRoot = null;
            }
            isRandomGroup = false;
            isDestroy = false;
        }

        void OnDespawned()
        {
        }

        /// <summary>
        /// Builds a trigger box over the group, 10 high and centred 4 up. iHalf floors iLength to
        /// whole 56-unit blocks and takes half the span between the first and last block. For
        /// iLength 224: 224/56=4, 0.5*3*56=84. The first group (index 0) gets 26 extra length,
        /// shifted back by 13, and is 24 wide. Its centre z is then -13+84=71 and its length 250.
        /// Every other group is 11 wide and centred at z 84 with length 224.
        /// </summary>
        void SetCollider()
        {
            int iHalf = Mathf.RoundToInt(0.5f * (iLength / 56 - 1) * 56f);
            int iLeng = iLength;
            int iOrg = 0;
            int iWidth = 8;
            if (iIndex == 0)
            {
                int iExternLength = 26;
                iLeng = iLength + iExternLength;
                iOrg = -(iExternLength >> 1);
                iWidth *= 3;
            }
            else
            {
                iWidth += 3;
            }
            BoxCollider boxCollider = null;
            // Reuses an existing collider so that calling this again (after a random group loads)
            // resizes the box instead of adding a second one. The cast gives null if the existing
            // collider is not a BoxCollider.
            if (this.transform.collider == null)
            {
                boxCollider = this.gameObject.AddComponent<BoxCollider>();
            }
            else
            {
                boxCollider = this.transform.collider as BoxCollider;
            }
            boxCollider.center = new Vector3(0, 4, iOrg + iHalf);
            boxCollider.size = new Vector3(iWidth, 10, iLeng);
            boxCollider.isTrigger = true;
        }

        /// <summary>
        /// Takes the next number from the shared counter, which ItemManager resets to 0 on spawn.
        /// It then loads at once, using the current view model. The data must already be cached
        /// through LoadDataToBuffer, or LoadData finds nothing.
        /// </summary>
        public void SetRandomInfo(string fileName)
        {
            strFileName = fileName;
            this.iIndex = ItemManager.iGroupNodeIndex;
            ItemManager.iGroupNodeIndex++;
            isRandomGroup = true;
            LoadData(GameMainBLL.viewModel);
        }

        /// <summary>
        /// The stream must hold a string, then two Int16 values, in that order; ".btb" is appended
        /// to the name. The transform is named from the zero-padded index, so index 7 gives "007".
        /// This only caches the data; the items are built later by LoadData.
        /// </summary>
        public void ParseStream(BinaryReader r)
        {
            strFileName = r.ReadString() + ".btb";
            this.iIndex = (int)r.ReadInt16();
            this.iLength = (int)r.ReadInt16();
            SetCollider();
            isRandomGroup = false;
            this.transform.name = iIndex.ToString("000");
            LoadDataToBuffer(strFileName, this);
        }
        /// <summary>
        /// A cached entry is reused, and its events are set up again only when it has not yet been
        /// loaded in this stage. Otherwise the file is read from
        /// StreamingAssets/StreamDiWu/&lt;fileName&gt; and added to the cache under the same name.
        /// An empty name is caught only after the cache lookup.
        /// </summary>
        public static void LoadDataToBuffer(string fileName, MonoBehaviour mono)
        {
            ItemGroupData data;
            if (GodBLL.ContainsItemGroupData(fileName))
            {
                data = GodBLL.GetItemGroupData(fileName);
                if (!data.isLoadInThisStage)
                {
                    data.InitEvent(EventManager.ins.transform);
                }
                return;
            }
            if (string.IsNullOrEmpty(fileName))
            {
                return;
            }
            string sDestFile = null;
            sDestFile = Path.Combine(Application.streamingAssetsPath, "StreamDiWu");
            sDestFile = Path.Combine(sDestFile, fileName);
            data = new ItemGroupData(fileName);
            data.LoadFromStream(sDestFile, EventManager.ins.transform, mono);
         
            GodBLL.AddItemGroupData(fileName, data);
        }
        /// <summary>
        /// Spawns the group prefab from the item pool under ItemManager and places it in that
        /// parent's local space. Returns null if the pool gives nothing or the prefab has no
        /// ItemGroupNode.
        /// </summary>
        public static ItemGroupNode Create(string fileName, Vector3 localPosition, Quaternion rotation)
        {
            Transform tempItem = ObjectManager.LoadPrefab(ItemManager.strPoolName, "ItemGroupNode", ItemManager.ins.transform);
            ItemGroupNode node = null;
            if (tempItem)
            {
                tempItem.localPosition = localPosition;
                tempItem.localRotation = rotation;
                node = tempItem.GetComponent<ItemGroupNode>();
                if (node)
                {
                    node.SetRandomInfo(fileName);
                }
            }
            return node;
        }
        public void LoadData(Enum_ViewModel model)
        {
            if (isLoadData)
            {
                return;
            }
            isLoadData = true;
            ItemGroupData data = GodBLL.GetItemGroupData(strFileName);

            if (data == null)
            {
                return;
            }
            InitItemByBuffer(data, model);
        }
        /// <summary>
        /// If the cached data is still loading, this returns and LoadPrepare calls it again after
        /// 0.2 s, repeating until isLoadOver is set. The matrix uses the node's world position and
        /// rotation at unit scale, so LoadItemGroup can place the items in world space. For a
        /// random group the length is known only after loading, so the collider is sized here
        /// rather than in ParseStream.
        /// </summary>
        void InitItemByBuffer(ItemGroupData data, Enum_ViewModel model)
        {
            if (!data.isLoadOver)
            {
                StartCoroutine(LoadPrepare(data, model));
                return;
            }
            objTempRoot = new GameObject("TempRoot");
            objTempRoot.transform.parent = transform;
            objTempRoot.transform.localPosition = Vector3.zero;
            objTempRoot.transform.localScale = Vector3.one;
            objTempRoot.transform.localRotation = Quaternion.identity;
            objTempRoot.SetActive(true);
            listEvent = data.listEvent;
            Quaternion Q = transform.rotation;
            Vector3 V = transform.position;
            Vector3 Vs = Vector3.one;

            Matrix4x4 mat = Matrix4x4.TRS(V, Q, Vs); ;

            float closeLength = data.LoadItemGroup(objTempRoot.transform, ref iLength, mat, model);

            if (isRandomGroup)
            {
                iConnectStraightRelease = iLength;
                SetCollider();
            }
        }

        IEnumerator ShowParentDelay(float time)
        {
            objTempRoot.SetActive(true);
            yield return new WaitForSeconds(time);
            objTempRoot.SetActive(true);
        }

        IEnumerator LoadPrepare(ItemGroupData data, Enum_ViewModel model)
        {
            yield return new WaitForSeconds(0.2f);
            InitItemByBuffer(data, model);
        }

        /// <summary>
        /// Only objects tagged "Player" count; the group then tells scriptItemGroup that this index
        /// is current.
        /// </summary>
        public void OnTriggerEnter(Collider colliderObj)
        {
            if (!colliderObj.tag.Equals("Player"))
            {
                return;
            }
            if (scriptItemGroup)
            {
                scriptItemGroup.SetCurrentIndex(iIndex);
            }
        }

        /// <summary>
        /// Leaving frees the group unless all triggers are locked. A locked exit is simply ignored
        /// and is not checked again later.
        /// </summary>
        public void OnTriggerExit(Collider colliderObj)
        {
            if (!colliderObj.tag.Equals("Player"))
            {
                return;
            }
            if (GameMainBLL.ins.isLockAllTrigger)
            {
                return;
            }

            DestroyChildren();
        }
        /// <summary>
        /// Activates each child of TempRoot. A child with no ItemNode is treated as a container,
        /// and its direct children are activated too. This runs before DestroyChildren's
        /// GetComponentsInChildren calls, which by default skip inactive objects, so hidden items
        /// are still collected and freed.
        /// </summary>
        void ShowAllItem()
        {
            Transform tempRoot = transform.FindChild("TempRoot");
            if (!tempRoot)
            {
                return;
            }
            int childLength = tempRoot.childCount;
            int childLength_1 = 0;
            int iNullCounter = 0;
            int i = 0;
            Transform tempItem = null;
            Transform tempItem_1 = null;
            ItemNode itemNode = null;

            for (i = 0; i < tempRoot.childCount; i++)
            {
                tempItem = tempRoot.GetChild(i);
                tempItem.gameObject.SetActive(true);
                itemNode = tempItem.GetComponent<ItemNode>();
                if (!itemNode)
                {
                    childLength_1 = tempItem.childCount;
                    iNullCounter = 0;
                    for (int j = 0; j < childLength_1; j++)
                    {
                        tempItem_1 = tempItem.GetChild(j);
                        tempItem_1.gameObject.SetActive(true);
                    }
                }
            }
        }
        /// <summary>
        /// Runs at most once per use, through isDestroy. For a random group with iConnectRoadNum 2,
        /// the first exit drops it to 1 and returns, and the second drops it to 0 and goes on.
        /// Items go back to the pool 0.1 s apart, starting at 0.1 s, so three nodes leave at 0.1,
        /// 0.2 and 0.3 s. Event and enemy-list scripts are disabled at once so they stop acting
        /// while they wait.
        /// </summary>
        public void DestroyChildren()
        {
            if (isDestroy)
            {
                return;
            }
            if (isRandomGroup)
            {
                iConnectRoadNum--;
                if (iConnectRoadNum > 0)
                {
                    return;
                }
            }
            ShowAllItem();
            ItemNode[] ItemNodes = transform.GetComponentsInChildren<ItemNode>();
            ItemManager.AddNodes2BuffAutoTime(ItemNodes, 0.1f, 0.1f);


            ItemEvent[] itemItems = transform.GetComponentsInChildren<ItemEvent>();
            for (int i = 0; i < itemItems.Length; i++)
            {
                itemItems[i].enabled = false;
            }

            EnemyListManager[] enemyListManages = transform.GetComponentsInChildren<EnemyListManager>();
            for (int i = 0; i < enemyListManages.Length; i++)
            {
                enemyListManages[i].enabled = false;
            }
            isDestroy = true;
            this.enabled = false;
        }
    }
}
