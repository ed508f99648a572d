/*
 * Builds one group of straight road segments from a binary level stream. The segments are laid end
 * to end 55.9 units apart along local z, and each is named with its three-digit order. ParseStream
 * loads the prefabs, then SortChild renumbers them, places them and links previous and next. A
 * group flagged as loop polls CheckDistance once a second while enabled. It adds segments through
 * CreateNext, cycling through the prefab indices it read from the stream.
 */
using UnityEngine;
using System.IO;
using System;
using PathologicalGames;
using dradevan.Item;

namespace dradevan.Road
{
	public class StraightGroup : MonoBehaviour
	{
		[HideInInspector]
		public bool isStageStart;
		[HideInInspector]
		public int iCurrentRotateEulerAngle;
		public int iStraightGroupIndex = -1;
		[HideInInspector]
		public float fDistance;
		[HideInInspector]
		public ItemGroup scriptBoundItemGroup;
		public bool isLoop;
		public RoadNode linkEnd;
		/// <summary>
		/// Holds the prefab index of each segment read for a loop group; CreateNext cycles through
		/// it using iNextRoadIndex.
		/// </summary>
		private int[] arrPrefabIndex;
		private int iNextRoadIndex;
		/// <summary>
		/// Gives the name number for the next added segment. SortChild sets it to the child count
		/// so new names continue the sequence.
		/// </summary>
		private int iNameIndex;
		private bool isInvokeRun;
		public bool isCameraPathRoad = false;
		
		// Use this for initialization
		void Start ()
		{
		 
		}
		
		void OnDestroy ()
		{
			CancelAllInvoke();
		}
		
		void OnDespawned ()
		{
			CancelAllInvoke();
		}
		
		/// <summary>
		/// isInvokeRun keeps OnEnable and ParseStream from starting a second repeating
		/// CheckDistance. CancelAllInvoke clears it on disable, despawn and destroy.
		/// </summary>
		void OnEnable()
		{
			if(isLoop && !isInvokeRun)
			{
				isInvokeRun = true;
				InvokeRepeating("CheckDistance", 0, 1f);
			}
		}
		
		void OnDisable()
		{
			CancelAllInvoke();
		}
		
		
		void CancelAllInvoke()
		{
			isInvokeRun = false;
			CancelInvoke();
		}
	    
		/// <summary>
		/// 更新绑定地五组的位置和旋转角度
		/// </summary>
		public void UpdateBoundDiWuGroupPosition()
		{
			if(scriptBoundItemGroup)
			{
				scriptBoundItemGroup.transform.localPosition = transform.localPosition;
				scriptBoundItemGroup.transform.localRotation = transform.localRotation;
			}
		}
		
		/// <summary>
		/// 获得直路的 标号
		/// </summary>
		/// <returns>The index.</returns>
		public int GetIndex()
		{
			
			// Works only for numeric names, such as those ParseStream sets; any other name makes
			// int.Parse throw a FormatException.
			return int.Parse(transform.name);
		}
		
		public void ParseStream(BinaryReader r, string[] arrPrefabName, string poolName)
		{
			// Each group in the stream is laid out as an Int16 index, a Boolean stage start, a
			// Boolean loop and an Int16 road count. Each road then has an Int16 prefab index into
			// arrPrefabName and an Int16 name number. The reads must keep this order because
			// StraightManager reads the groups back to back.
			iStraightGroupIndex = r.ReadInt16();
			transform.name = iStraightGroupIndex.ToString( "000" );
			isStageStart = r.ReadBoolean();
			isLoop = r.ReadBoolean();
			Transform trans = null;
			int roadIndex = 0;
			int roadNum = r.ReadInt16();
			if(isLoop)
			{
				arrPrefabIndex = new int[roadNum];
				
				for(int i = 0; i < roadNum; i++)
				{
					roadIndex = r.ReadInt16();
					arrPrefabIndex[i] = roadIndex;
					trans = ObjectManager.LoadPrefab(poolName, arrPrefabName[roadIndex], transform);
					trans.name = r.ReadInt16().ToString("000");
				}
				
				if(!isInvokeRun)
				{
					isInvokeRun = true;
					InvokeRepeating("CheckDistance", 0, 1f);
				}
			}
			else
			{
				CancelAllInvoke();
				for(int i = 0; i < roadNum; i++)
				{
					roadIndex = r.ReadInt16();
					trans = ObjectManager.LoadPrefab(poolName, arrPrefabName[roadIndex], transform);
					trans.name = r.ReadInt16().ToString("000");
				}
			}
			
			// Covers only the segments read here, so 4 roads give 223.6; segments added later are
			// not counted.
			fDistance = 55.9f * roadNum;
			
			SortChild();
		}
		
		/// <summary>
		/// 创建路
		/// </summary>
		/// <param name="poolName">Pool name.</param>
		/// <param name="prefabName">Prefab name.</param>
		/// <param name="parent">Parent.</param>
		public static Transform CreateRoad(string poolName, string prefabName, Transform parent)
		{
			Transform trans = ObjectManager.LoadPrefab(poolName, prefabName, parent);
			return trans;
		}
		
		private void SortChild()
		{
			int index = 0;
			int iShowIndex = 0;
			int i = 0;
			string strCurrentChildName = String.Empty;
			int iChildCount = transform.childCount;
			Vector3 offseZ = Vector3.zero;
			RoadNode roadNode = null;
			Transform trans = null;
			
			// Searches names from 000 upward, skipping gaps, until every child is found, and
			// renames them in order. Children named 000, 002 and 005 become 000, 001 and 002 at z
			// 0, 55.9 and 111.8.
			while(index < iChildCount)
			{
				strCurrentChildName = i.ToString("000");
				trans = (Transform)transform.FindChild(strCurrentChildName);
				if(trans)
				{
					trans.name = iShowIndex.ToString("000");
					trans.localPosition = offseZ;
					offseZ += Vector3.forward * 55.9f;
					
					iShowIndex++;
					index++;
				}
				
				i++;
			}
			
			////设置前后链接
			for(int j = 0; j < iChildCount; j++)
			{
				strCurrentChildName = j.ToString("000");
				trans = (Transform)transform.FindChild(strCurrentChildName);
				if(trans)
				{
					roadNode = trans.GetComponent<RoadNode>();
					if(roadNode)
					{
						// No child is named -001 or one past the last, so the first node gets a
						// null previous and the last gets a null next.
						roadNode.previous = GetRoadNode(j - 1);
						roadNode.next = GetRoadNode(j + 1);
					}
				}
			}
			
			////查找末尾Node
			if(isLoop)
			{
				// The last renamed child becomes the tail that CreateNext attaches to.
				index = iChildCount - 1;
				trans = (Transform)transform.FindChild(index.ToString("000"));
				if(trans)
				{
					roadNode = trans.GetComponent<RoadNode>();
					if(roadNode)
					{
						linkEnd = roadNode;
					}
				}
				
				iNameIndex = iChildCount;
			}
		}
		
		private void CheckDistance()
		{
			int index = 0;
			// Without a PlayerManager the count starts from 000. If the current node's name can't
			// be parsed, this check is skipped.
			if (PlayerManager.ins)
			{
				index = 0;
				if (!int.TryParse(PlayerManager.ins.currentRoadNode.name, out index))
				{
					return;
				}
				index += 1; //保证至少比当前多生成一个, 防止道路在未生成之前穿帮
			}
			
			int iCount = 0;
			string strShowName = index.ToString("000");
			Transform trans = (Transform)transform.FindChild(strShowName);
			while (trans) 
			{
				index += 1;
				iCount++;
				
				strShowName = index.ToString("000");
				trans = (Transform)transform.FindChild(strShowName);
			}
			float fRemainLength = iCount * 55.9f;
			// Counts the consecutive segments after the player's current one. When they total less
			// than 246.8 units, exactly one segment is added, because the step of 246.8 ends the
			// loop after one pass. Four segments give 223.6 and add one; five give 279.5 and add
			// none. At most one segment is therefore added per call.
			for(float fMaxLength = 246.8f; fRemainLength < fMaxLength; fRemainLength += fMaxLength)
			{
				CreateNext();
			}
		}
		
		private void CreateNext()
		{
			Transform trans = CreateRoad(RoadManager.strPoolName, RoadManager.ins.arrRoadPrefabName[arrPrefabIndex[iNextRoadIndex]], transform);
			if(trans)
			{
				RoadNode node = trans.GetComponent<RoadNode>();
				if(node)
				{
					node.ResetNode();
					// Links, scale and rotation are reset before the node is placed one length
					// past the tail. The node then becomes the new tail.
					Vector3 pos = linkEnd.transform.localPosition + Vector3.forward * 55.9f;
					node.transform.localScale = Vector3.one;
					node.transform.localRotation = Quaternion.identity;
					node.transform.localPosition = pos;
				
					node.previous = linkEnd;
					linkEnd.next = node;
					linkEnd = node;
				
					node.name = iNameIndex.ToString("000");
					iNameIndex++;
				}
			}
			
			// Wraps to 0 after the last entry, so with three entries the prefabs cycle 0, 1, 2, 0,
			// 1.
			iNextRoadIndex = ++iNextRoadIndex < arrPrefabIndex.Length ? iNextRoadIndex : 0;
		}
	    
		private RoadNode GetRoadNode(int index)
		{
			Transform trans = transform.FindChild( index.ToString( "000" ) );
			RoadNode roadNode = null;
			if( trans ) {
				roadNode = trans.GetComponent<RoadNode>();
			}
			return roadNode;
		}
		
		public RoadNode GetFirstNode()
		{
			return GetRoadNode(0);
		}
		
		public RoadNode GetLastNode()
		{
			// Relies on names running from 000 upward without gaps, as SortChild and CreateNext
			// leave them.
			return GetRoadNode(transform.childCount - 1);
		}
	}
}
