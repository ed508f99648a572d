using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Road;

namespace dradevan.Item
{
    /// <summary>
    /// 地物组: the item group nodes laid along one straight group, one after another. The node the
    /// player is in and the next one get their items loaded.
    /// </summary>
    public class ItemGroup : MonoBehaviour
    {
        public int iStraightGroupIndex = -1;
        public List<ItemGroupNode> listNode = new List<ItemGroupNode>();
        [HideInInspector]
        public int iCurrentIndex = -1;

        /// <summary>
        /// Reads an int16 straight group index and an int16 node count, then each node's block
        /// (ItemGroupNode.ParseStream). The group binds itself to that straight group and follows
        /// its position and rotation.
        /// </summary>
        public void ParseStream(BinaryReader r, List<StraightGroup> listStraight)
        {
            iStraightGroupIndex = r.ReadInt16();
            int count = r.ReadInt16();
            listNode.Clear();
            iCurrentIndex = -1;
            float fZ = 0;
            for (int i = 0; i < count; i++)
            {
                Transform trans = ItemManager.GetItem("ItemGroupNode", Enum_PrefabType.Other, transform);
                if (!trans)
                {
                    continue;
                }
                ItemGroupNode node = trans.GetComponent<ItemGroupNode>();
                node.scriptItemGroup = this;
                node.ParseStream(r);
                trans.localPosition = new Vector3(0, 0, fZ);
                trans.localRotation = Quaternion.identity;
                fZ += node.iLength;
                listNode.Add(node);
            }
            for (int i = 0; listStraight != null && i < listStraight.Count; i++)
            {
                if (listStraight[i].iStraightGroupIndex == iStraightGroupIndex)
                {
                    listStraight[i].scriptBoundItemGroup = this;
                    listStraight[i].UpdateBoundDiWuGroupPosition();
                }
            }
        }

        /// <summary>
        /// 玩家进入第 index 节: loads that node and the next one.
        /// </summary>
        public void SetCurrentIndex(int index)
        {
            iCurrentIndex = index;
            for (int i = 0; i < listNode.Count; i++)
            {
                if (listNode[i] && (listNode[i].iIndex == index || listNode[i].iIndex == index + 1))
                {
                    listNode[i].LoadData(GameMainBLL.viewModel);
                }
            }
        }
    }
}
