using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using dradevan.Item;

namespace dradevan.Road
{
    /// <summary>
    /// 道路管理: builds the stage's straight groups from the stage stream and joins them end to
    /// end, tells the player which road node it is on and when to turn, removes the road behind
    /// the player, and decides the items that obstacles drop.
    /// </summary>
    public class RoadManager : MonoBehaviour
    {
        public static RoadManager ins;
        public static string strPoolName = string.Empty;
        /// <summary>路段预设名, indexed by Enum_RoadPrefabName</summary>
        public string[] arrRoadPrefabName;
        public StraightManager scriptStraightManager;
        [HideInInspector]
        public bool isInitOver;
        /// <summary>无尽模式下一段路的长度, -1 when there is none</summary>
        [HideInInspector]
        public int nextRoadLength = -1;
        /// <summary>离开路段后多久删除</summary>
        public float fDeleteDelay = 3f;
        /// <summary>同一来源两次掉落道具之间至少的米数</summary>
        public int iDropInterval = 200;
        /// <summary>间隔够了以后掉落的百分比几率</summary>
        public int iDropRate = 30;
        static readonly Enum_ItemID[] arrDropItem = { Enum_ItemID.CiTie, Enum_ItemID.WuDi, Enum_ItemID.DoubleEnergy, Enum_ItemID.AddSpeed };
        float[] arrLastDropDis = new float[(int)Enum_DropFrom.Length];
        List<int> listDeleteKey = new List<int>();
        /// <summary>随机路: 主角前方至少保留的路长</summary>
        public float fRandomAhead = 250f;
        /// <summary>一段直路的长度</summary>
        const float fRoadLength = 55.9f;
        bool isRandom;
        List<ItemGroupData> listRandomData = new List<ItemGroupData>();
        Transform transRandomRoad;
        RoadNode nodeRandomEnd;
        int iRandomRoadIndex;
        int iMinLevel;
        int iMaxLevel;
        /// <summary>本段起点 (随机路上的 z), 路铺到起点后 nextRoadLength 米就铺下一条 Boss 路</summary>
        float fSectionStartZ;
        string strNextBossRoad;
        string strJiangLiRoad;
        /// <summary>已铺下、boss 还没被杀的 Boss 路; 这期间只铺空路</summary>
        ItemGroupData dataBossRoad;
        bool isBossRoadLaid;

        void Awake()
        {
            ins = this;
            strPoolName = Enum_PoolName.Road.ToString();
            arrRoadPrefabName = new string[20];
            for (int i = 0; i < arrRoadPrefabName.Length; i++)
            {
                arrRoadPrefabName[i] = ((Enum_RoadPrefabName)i).ToString();
            }
            if (!scriptStraightManager)
            {
                scriptStraightManager = GetComponentInChildren<StraightManager>();
            }
            if (!scriptStraightManager)
            {
                GameObject obj = new GameObject("StraightManager");
                obj.transform.parent = transform;
                scriptStraightManager = obj.AddComponent<StraightManager>();
            }
        }

        /// <summary>
        /// Fixed stages carry their straight groups in the stream. Random stages carry the first
        /// section (its length in hundreds of metres, its item group levels, the boss road that
        /// ends it) and the Random_ item groups that the road draws from.
        /// </summary>
        public void ParseFromStream(BinaryReader r, Enum_StageJointModel jointModel, float version)
        {
            for (int i = 0; i < arrLastDropDis.Length; i++)
            {
                arrLastDropDis[i] = 0;
            }
            isRandom = jointModel == Enum_StageJointModel.Random;
            if (jointModel == Enum_StageJointModel.Fixed)
            {
                scriptStraightManager.ParseStream(r, arrRoadPrefabName, strPoolName);
            }
            else
            {
                nextRoadLength = r.ReadSByte() * 100;
                iMinLevel = r.ReadSByte();
                iMaxLevel = r.ReadSByte();
                strNextBossRoad = r.ReadString();
                listRandomData.Clear();
                int count = r.ReadInt16();
                for (int i = 0; i < count; i++)
                {
                    listRandomData.Add(GetRandomData(r.ReadString()));
                }
                strJiangLiRoad = null;
                dataBossRoad = null;
                isBossRoadLaid = false;
                fSectionStartZ = 0;
                iRandomRoadIndex = 0;
                nodeRandomEnd = null;
                transRandomRoad = new GameObject("RandomRoad").transform;
                transRandomRoad.parent = scriptStraightManager.transform;
                transRandomRoad.localPosition = Vector3.zero;
                transRandomRoad.localRotation = Quaternion.identity;
                while (iRandomRoadIndex * fRoadLength < fRandomAhead)
                {
                    AddRandomGroup();
                }
                isInitOver = true;
            }
        }

        void Update()
        {
            // 随机路: 主角前方的路不够 fRandomAhead 就接着铺
            if (isRandom && nodeRandomEnd && PlayerManager.ins &&
                Vector3.Distance(nodeRandomEnd.transform.position, PlayerManager.ins.transform.position) < fRandomAhead)
            {
                AddRandomGroup();
            }
        }

        ItemGroupData GetRandomData(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            ItemGroupNode.LoadDataToBuffer(name + ".btb", this);
            return GodBLL.GetItemGroupData(name + ".btb");
        }

        /// <summary>
        /// 铺下一个地物组和它下面的路: boss 没被杀时是空路, 然后是奖励路, 本段够长了是 Boss 路,
        /// 其余是等级在 iMinLevel~iMaxLevel 的普通组 (没有就任取一个普通组).
        /// </summary>
        void AddRandomGroup()
        {
            ItemGroupData data = null;
            if (!isBossRoadLaid)
            {
                if (!string.IsNullOrEmpty(strJiangLiRoad))
                {
                    data = GetRandomData(strJiangLiRoad);
                    strJiangLiRoad = null;
                }
                else if (iRandomRoadIndex * fRoadLength - fSectionStartZ >= nextRoadLength && !string.IsNullOrEmpty(strNextBossRoad))
                {
                    data = dataBossRoad = GetRandomData(strNextBossRoad);
                    isBossRoadLaid = true;
                    // 进度标识走到 Boss 路的起点
                    nextRoadLength = Mathf.RoundToInt(iRandomRoadIndex * fRoadLength - fSectionStartZ);
                }
                else
                {
                    List<ItemGroupData> list = listRandomData.FindAll(d => d.roadType == Enum_RoadTypeOfRandom.Base && d.iLevel >= iMinLevel && d.iLevel <= iMaxLevel);
                    if (list.Count == 0)
                    {
                        list = listRandomData.FindAll(d => d.roadType == Enum_RoadTypeOfRandom.Base);
                    }
                    data = list.Count > 0 ? list[UnityEngine.Random.Range(0, list.Count)] : null;
                }
            }
            ItemGroupNode group = null;
            if (data != null)
            {
                Vector3 pos = transRandomRoad.TransformPoint(Vector3.forward * fRoadLength * iRandomRoadIndex);
                group = ItemGroupNode.Create(data.strFileName, ItemManager.ins.transform.InverseTransformPoint(pos), Quaternion.identity);
            }
            string prefabName = (data != null ? data.strRoadEnvironment : Enum_RoadEnvironment.City.ToString()) + "RoadStraight01";
            do
            {
                Transform trans = StraightGroup.CreateRoad(strPoolName, prefabName, transRandomRoad);
                RoadNode node = trans ? trans.GetComponent<RoadNode>() : null;
                if (!node)
                {
                    return;
                }
                node.ResetNode();
                trans.localRotation = Quaternion.identity;
                trans.localScale = Vector3.one;
                trans.localPosition = Vector3.forward * fRoadLength * iRandomRoadIndex;
                trans.name = (iRandomRoadIndex++).ToString("000");
                if (nodeRandomEnd)
                {
                    node.previous = nodeRandomEnd;
                    nodeRandomEnd.next = node;
                }
                nodeRandomEnd = node;
                node.boundItemGroup = group;
            } while (group && group.iConnectStraightRelease > 0);
        }

        /// <summary>
        /// 连接道路: each straight group starts one road length past the last node of the group
        /// before it, turned by 90 degrees after a left or right piece; the nodes are linked and
        /// the bound item groups follow.
        /// </summary>
        public void UpdateRoadConnect()
        {
            List<StraightGroup> list = scriptStraightManager.GetStraightList();
            list.Sort((a, b) => a.iStraightGroupIndex.CompareTo(b.iStraightGroupIndex));
            for (int i = 1; i < list.Count; i++)
            {
                RoadNode last = list[i - 1].GetLastNode();
                RoadNode first = list[i].GetFirstNode();
                if (!last)
                {
                    continue;
                }
                int iAngle = list[i - 1].iCurrentRotateEulerAngle;
                if (last.roadShape == Enum_RoadShape.Left) iAngle -= 90;
                else if (last.roadShape == Enum_RoadShape.Right) iAngle += 90;
                iAngle = (iAngle % 360 + 360) % 360;
                Quaternion rotation = Quaternion.Euler(0, iAngle, 0);
                list[i].iCurrentRotateEulerAngle = iAngle;
                list[i].transform.rotation = rotation;
                list[i].transform.position = last.transform.position + rotation * Vector3.forward * fRoadLength;
                if (first)
                {
                    first.iCurrentRotateEulerAngle = iAngle;
                    first.previous = last;
                    last.next = first;
                }
            }
            for (int i = 0; i < list.Count; i++)
            {
                list[i].UpdateBoundDiWuGroupPosition();
            }
        }

        /// <summary>
        /// Loads the first two item group nodes of every item group; the rest load as the player
        /// reaches them.
        /// </summary>
        public void InitStartDiWuGroup(Enum_ViewModel model)
        {
            List<StraightGroup> list = scriptStraightManager.GetStraightList();
            for (int i = 0; i < list.Count; i++)
            {
                ItemGroup group = list[i].scriptBoundItemGroup;
                for (int j = 0; group && j < group.listNode.Count; j++)
                {
                    if (group.listNode[j].iIndex <= 1)
                    {
                        group.listNode[j].LoadData(model);
                    }
                }
            }
            isInitOver = true;
        }

        public void OnTriggerEnterEvent(Enum_RoadTrigger type, RoadNode roadNode)
        {
            PlayerManager player = PlayerManager.ins;
            if (!player)
            {
                return;
            }
            switch (type)
            {
                case Enum_RoadTrigger.Straight:
                case Enum_RoadTrigger.Ground:
                    player.currentRoadNode = roadNode;
                    break;
                case Enum_RoadTrigger.TrunLeft:
                    player.currentRoadNode = roadNode;
                    player.Turn(-90f);
                    break;
                case Enum_RoadTrigger.TrunRight:
                    player.currentRoadNode = roadNode;
                    player.Turn(90f);
                    break;
                case Enum_RoadTrigger.TurnOver:
                    player.TurnOver();
                    break;
            }
        }

        /// <summary>
        /// Leaving a piece's ground schedules its removal; the input triggers switch the player's
        /// input off and on.
        /// </summary>
        public void OnTriggerExitEvent(Enum_RoadTrigger type, RoadNode roadNode)
        {
            switch (type)
            {
                case Enum_RoadTrigger.CloseInput:
                    if (PlayerManager.ins) PlayerManager.ins.SetPlayerInput(false);
                    break;
                case Enum_RoadTrigger.OpenInput:
                    if (PlayerManager.ins) PlayerManager.ins.SetPlayerInput(true);
                    break;
                case Enum_RoadTrigger.Ground:
                    if (roadNode)
                    {
                        // 随机地物组跨几段路, 离开最后一段才回收
                        if (roadNode.boundItemGroup)
                        {
                            roadNode.boundItemGroup.DestroyChildren();
                        }
                        int key = roadNode.PrepareDele(fDeleteDelay, transform);
                        if (key != -1)
                        {
                            listDeleteKey.RemoveAll(k => !TimeCounter.ContainsKey(k));
                            listDeleteKey.Add(key);
                        }
                    }
                    break;
            }
        }

        public void PauseAllDeleteCounter()
        {
            listDeleteKey.ForEach(TimeCounter.PauseTimeData);
        }

        public void ResumeAllDeleteCounter()
        {
            listDeleteKey.ForEach(TimeCounter.ResumeTimeData);
        }

        /// <summary>
        /// 无尽模式 boss 被杀: the next section starts with the killed boss's road settings: its
        /// length, the reward road laid first, the run speed, the item group levels and the next
        /// boss road.
        /// </summary>
        public void EndlessModelKillBoss()
        {
            isBossRoadLaid = false;
            fSectionStartZ = transRandomRoad.InverseTransformPoint(PlayerManager.ins.transform.position).z;
            if (dataBossRoad != null)
            {
                nextRoadLength = dataBossRoad.iNextRoadLength * 100;
                strJiangLiRoad = dataBossRoad.strJiangLiRoadName;
                iMinLevel = dataBossRoad.iMinLevel;
                iMaxLevel = dataBossRoad.iMaxLevel;
                strNextBossRoad = dataBossRoad.strNextBossRoadName;
                PlayerManager.ins.SetNormalSpeedAndLock(dataBossRoad.iPlayerSpeed);
            }
            PlayerManager.ins.attrSectionSumDis = 0;
        }

        /// <summary>
        /// 掉落道具: a source drops at most one buff item every iDropInterval metres, with
        /// iDropRate percent chance once the interval has passed; otherwise None.
        /// </summary>
        public Enum_ItemID OnRoadDrop(float fDis, Enum_DropFrom from)
        {
            int index = (int)from;
            if (fDis - arrLastDropDis[index] < iDropInterval || UnityEngine.Random.Range(0, 100) >= iDropRate)
            {
                return Enum_ItemID.None;
            }
            arrLastDropDis[index] = fDis;
            return arrDropItem[UnityEngine.Random.Range(0, arrDropItem.Length)];
        }
    }
}
