/*
 * ReadStream decodes the file in a fixed order, header, optional random-road settings, events,
 * copy groups and items, into ItemData records and EventNodeData, then sets isLoadOver and builds
 * the EventNode objects through InitEvent. LoadItemGroup later turns each ItemData into a pooled
 * item: a group member takes its prefab and its event binding from the copy group at
 * iParentGroupIndex, other items use their own. listEventData outlives a stage, while listEvent
 * holds the current stage's EventNode objects that ItemEvent.Bind attaches items to.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Data;
using dradevan.Event;

namespace dradevan.Item
{
    /// <summary>
    /// 地物组数据: one StreamDiWu file as the level editor writes it (MapEditorManager.
    /// SaveStreamDelegate), read once and cached by GodBLL; LoadItemGroup spawns its items.
    /// </summary>
    public class ItemGroupData
    {
        /// <summary>一个物体: prefab, place, collider data and the events it is bound to</summary>
        class ItemData
        {
            public string strPrefabName;
            /// <summary>
            /// Stays -1 for items read by ReadUsedItem; raw items hold an index into listGroup, and
            /// an index outside listGroup counts as no group.
            /// </summary>
            public int iParentGroupIndex = -1;
            public bool isAbleMove;
            public float fMoveSpeed;
            public Vector3 pos;
            public Quaternion rotation;
            public bool isEnemy;
            public Enum_EnemyShowCondition showCondition;
            /// <summary>
            /// Read only for raw enemies, from a single byte, so 0 to 255.
            /// </summary>
            public int iJumpOutDistance;
            public bool isCollider;
            public int iTriggerEffectIndex;
            public Enum_ItemTriggerEffectType triggerEffectType;
            /// <summary>
            /// Collider fields are filled only when isCollider is set; otherwise LoadItemGroup does
            /// not call SetCollider.
            /// </summary>
            public Vector3 colliderCenter;
            public Vector3 colliderSize;
            public bool isStartHide;
            /// <summary>
            /// Starts empty so the Length test in LoadItemGroup works for raw items, which read no
            /// event block of their own.
            /// </summary>
            public short[] arrEventIndex = new short[0];
        }

        public string strFileName;
        /// <summary>
        /// True once the stream has been read to its end, or at once when the file does not exist.
        /// </summary>
        public bool isLoadOver;
        /// <summary>
        /// Set by InitEvent and cleared by Reset.
        /// </summary>
        public bool isLoadInThisStage;
        public int iMapLength;
        public string strRoadEnvironment;
        /// <summary>随机路的设置 (关卡编辑器 ME_Info / ME_BossInfo)</summary>
        public int iLevel;
        public dradevan.Road.Enum_RoadTypeOfRandom roadType;
        /// <summary>Boss 路之后的一段: 长度(百米)、奖励路、跑速、地物组等级范围、下一条 Boss 路</summary>
        public int iNextRoadLength;
        public string strJiangLiRoadName;
        public int iPlayerSpeed;
        public int iMinLevel;
        public int iMaxLevel;
        public string strNextBossRoadName;
        public List<EventNode> listEvent = new List<EventNode>();
        /// <summary>
        /// Reset leaves this list, so InitEvent can build the event nodes again from it without
        /// rereading the file.
        /// </summary>
        List<EventNodeData> listEventData = new List<EventNodeData>();
        /// <summary>
        /// Copy groups: a prefab name plus an event block, indexed by an item's iParentGroupIndex.
        /// </summary>
        List<ItemData> listGroup = new List<ItemData>();
        List<ItemData> listItem = new List<ItemData>();

        public ItemGroupData(string fileName)
        {
            strFileName = fileName;
        }

        /// <summary>
        /// A missing file counts as an empty group, so nodes waiting for it do not wait forever.
        /// </summary>
        public void LoadFromStream(string path, Transform eventRoot, MonoBehaviour mono)
        {
            isLoadOver = !File.Exists(path);
            List<object> listParam = new List<object>();
            // eventRoot travels in listParam because ReadStream only receives the reader and this
            // list.
            listParam.Add(eventRoot);
            DataReader.Load(path, mono, ReadStream, listParam);
        }

        void ReadStream(BinaryReader r, List<object> listParam)
        {
            // Every field must be read in the writer's order, even unused ones such as this
            // version string and the road group name, or all later reads shift.
            r.ReadString(); // version
            iMapLength = r.ReadInt16();
            strRoadEnvironment = r.ReadString();
            // The flag marks a random road's settings block; the boss fields follow only for Boss
            // roads.
            if (r.ReadBoolean())
            {
                iLevel = r.ReadSByte();
                // Enum.Parse takes the enum member name as a string and throws on a name the enum
                // does not define.
                roadType = (dradevan.Road.Enum_RoadTypeOfRandom)Enum.Parse(typeof(dradevan.Road.Enum_RoadTypeOfRandom), r.ReadString());
                r.ReadString(); // roadGroupName
                if (roadType == dradevan.Road.Enum_RoadTypeOfRandom.Boss)
                {
                    iNextRoadLength = r.ReadSByte();
                    strJiangLiRoadName = r.ReadString();
                    iPlayerSpeed = r.ReadSByte();
                    iMinLevel = r.ReadSByte();
                    iMaxLevel = r.ReadSByte();
                    strNextBossRoadName = r.ReadString();
                }
            }
            int count = r.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                listEventData.Add(ReadEvent(r));
            }
            count = r.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                ItemData group = new ItemData();
                group.strPrefabName = r.ReadString();
                ReadEventBlock(r, group);
                listGroup.Add(group);
            }
            count = r.ReadInt16();
            for (int i = 0; i < count; i++)
            {
                // The leading flag picks the layout: true for a raw item (copy group member or
                // enemy), false for a standalone item.
                listItem.Add(r.ReadBoolean() ? ReadRawItem(r) : ReadUsedItem(r));
            }
            isLoadOver = true;
            // Event nodes are created only after all data has been read.
            InitEvent((Transform)listParam[0]);
        }

        /// <summary>The layout of ME_EventManager.SerializeStream</summary>
        static EventNodeData ReadEvent(BinaryReader r)
        {
            EventNodeData data = new EventNodeData();
            // This index is what ItemEvent.Bind matches against an item's arrEventIndex, after a
            // cast to short.
            data.iIndex = r.ReadInt16();
            data.isRepeat = r.ReadBoolean();
            data.listCondition = new List<ConditionNodeData>();
            // Counts are sbyte; a negative count runs no iterations, and both lists are always
            // created, so Check never sees null lists for streamed events.
            int count = r.ReadSByte();
            for (int i = 0; i < count; i++)
            {
                ConditionNodeData con = new ConditionNodeData();
                // Types are stored as the enums' byte values, parameters as strings that EventNode
                // parses to ints.
                con.conditionType = (Enum_ConditionType)r.ReadByte();
                con.strParam1 = r.ReadString();
                con.strParam2 = r.ReadString();
                data.listCondition.Add(con);
            }
            data.listAction = new List<ActionNodeData>();
            count = r.ReadSByte();
            for (int i = 0; i < count; i++)
            {
                ActionNodeData action = new ActionNodeData();
                action.actionType = (Enum_ActionType)r.ReadByte();
                action.strParam1 = r.ReadString();
                action.strParam2 = r.ReadString();
                data.listAction.Add(action);
            }
            return data;
        }

        static void ReadEventBlock(BinaryReader r, ItemData item)
        {
            item.isStartHide = r.ReadBoolean();
            // A negative count is clamped to 0, giving an empty array instead of an exception from
            // a negative array size.
            item.arrEventIndex = new short[Math.Max(0, (int)r.ReadSByte())];
            for (int i = 0; i < item.arrEventIndex.Length; i++)
            {
                item.arrEventIndex[i] = r.ReadInt16();
            }
        }

        static void ReadPlace(BinaryReader r, ItemData item)
        {
            item.pos = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
            // Quaternion components are stored in x, y, z, w order, matching the constructor.
            item.rotation = new Quaternion(r.ReadSingle(), r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
        }

        /// <summary>The layout of ME_ItemNodeUsed.SerializeStream</summary>
        static ItemData ReadUsedItem(BinaryReader r)
        {
            ItemData item = new ItemData();
            item.strPrefabName = r.ReadString();
            item.isAbleMove = r.ReadBoolean();
            // The speed is in the stream whether or not the item can move; LoadItemGroup applies
            // it only when isAbleMove is set.
            item.fMoveSpeed = r.ReadSingle();
            ReadPlace(r, item);
            item.isCollider = r.ReadBoolean();
            if (item.isCollider)
            {
                item.iTriggerEffectIndex = r.ReadInt16();
                item.triggerEffectType = (Enum_ItemTriggerEffectType)Enum.Parse(typeof(Enum_ItemTriggerEffectType), r.ReadString());
                item.colliderCenter = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
                item.colliderSize = new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle());
            }
            ReadEventBlock(r, item);
            return item;
        }

        /// <summary>A member of a copy group (or an enemy): its prefab comes from the group</summary>
        static ItemData ReadRawItem(BinaryReader r)
        {
            ItemData item = new ItemData();
            // Only enemies carry their own prefab name; other raw items leave it null so
            // LoadItemGroup falls back to the copy group's prefab.
            item.isEnemy = r.ReadBoolean();
            if (item.isEnemy)
            {
                item.strPrefabName = r.ReadString();
                item.showCondition = (Enum_EnemyShowCondition)r.ReadByte();
                item.iJumpOutDistance = r.ReadByte();
            }
            // Raw items have no event block; their hide flag and events come from the copy group.
            item.iParentGroupIndex = r.ReadInt16();
            ReadPlace(r, item);
            return item;
        }

        /// <summary>
        /// 生成本关的事件节点 under the event manager; done once a stage (Reset clears the flag).
        /// </summary>
        public void InitEvent(Transform eventRoot)
        {
            isLoadInThisStage = true;
            listEvent.Clear();
            for (int i = 0; i < listEventData.Count; i++)
            {
                // Each node is named from the file name, then _Event and the event index.
                GameObject obj = new GameObject(strFileName + "_Event" + listEventData[i].iIndex);
                obj.transform.parent = eventRoot;
                EventNode node = obj.AddComponent<EventNode>();
                node.data = listEventData[i];
                listEvent.Add(node);
            }
        }

        public void Reset()
        {
            isLoadInThisStage = false;
            listEvent.Clear();
        }

        /// <summary>
        /// Spawns every item under root, placed by mat (the group node's pose); iLength becomes the
        /// map length. Returns the farthest item's distance along the group.
        /// </summary>
        public float LoadItemGroup(Transform root, ref int iLength, Matrix4x4 mat, Enum_ViewModel model)
        {
            // iLength is set even when no item spawns.
            iLength = iMapLength;
            float fFar = 0;
            for (int i = 0; i < listItem.Count; i++)
            {
                ItemData item = listItem[i];
                // A raw item whose index is outside listGroup keeps only its own data and is
                // skipped when it has no prefab name.
                ItemData group = item.iParentGroupIndex >= 0 && item.iParentGroupIndex < listGroup.Count ? listGroup[item.iParentGroupIndex] : null;
                string prefabName = item.strPrefabName ?? (group != null ? group.strPrefabName : null);
                if (string.IsNullOrEmpty(prefabName))
                {
                    continue;
                }
                Transform trans = ItemManager.GetItem(prefabName, Enum_PrefabType.Item, root);
                if (!trans)
                {
                    continue;
                }
                // The position is mapped by the full matrix, but the rotation is composed with
                // root.rotation only.
                trans.position = mat.MultiplyPoint3x4(item.pos);
                trans.rotation = root.rotation * item.rotation;
                // fFar takes the local z of spawned items only and starts at 0: items at z 12, 80
                // and 45 return 80, and only negative z values return 0.
                fFar = Mathf.Max(fFar, item.pos.z);
                ItemNode node = trans.GetComponent<ItemNode>();
                if (node)
                {
                    node.iParentGroupIndex = item.iParentGroupIndex;
                    if (item.isEnemy)
                    {
                        node.enemyShowCondition = item.showCondition;
                        node.InitEnemyJumpTrigger(item.iJumpOutDistance);
                    }
                    if (item.isCollider)
                    {
                        node.triggerEffectType = item.triggerEffectType;
                        node.iTriggerEffectIndex = item.iTriggerEffectIndex;
                        node.SetCollider(item.colliderCenter, item.colliderSize);
                    }
                    // InitStartPosition runs after the pose is set above, and StartMove only after
                    // it.
                    node.InitItemRoad();
                    node.InitStartPosition();
                    if (item.isAbleMove)
                    {
                        node.fMoveSpeed = item.fMoveSpeed;
                        node.StartMove();
                    }
                }
                // A group member always uses the group's hide flag and event indices; a standalone
                // item uses its own.
                ItemData eventOwner = group ?? item;
                if (eventOwner.isStartHide || eventOwner.arrEventIndex.Length > 0)
                {
                    // A pooled prefab may already carry an ItemEvent; it is reused, and Bind
                    // re-enables it and skips events that already list it.
                    ItemEvent itemEvent = trans.GetComponent<ItemEvent>();
                    if (!itemEvent)
                    {
                        itemEvent = trans.gameObject.AddComponent<ItemEvent>();
                    }
                    itemEvent.Bind(listEvent, eventOwner.arrEventIndex, eventOwner.isStartHide);
                }
            }
            return fFar;
        }
    }
}
