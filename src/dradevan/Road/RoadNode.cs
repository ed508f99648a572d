/*
 * Represents one pooled road segment, holding its shape, the turn directions it allows, its
 * turning centers and its links to neighbouring segments. Awake derives the turn code from
 * roadShape. RoadTrigger children pick the current turning center and record the trigger parent.
 * PrepareDele schedules DeleteRoad through TimeCounter, which unlinks the node and hands it to
 * ObjectManager. OnDespawned calls Reset so a reused segment starts with its flags cleared and its
 * trigger colliders enabled.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan.Road;
using dradevan.Item;
using PathologicalGames;

namespace dradevan.Road
{
	/// <summary>
	/// 道路路段
	/// 
	/// 0.默认前方为z轴正方向
	/// 1.动态生成的道路,道路中心位置在原点
	/// 2.动态生成的道路之间连接位置在 z = ±27.95 , 基本宽度55.9
	/// 
	/// </summary>
	public class RoadNode : MonoBehaviour
	{
		public Enum_RoadShape roadShape;
		public Enum_RoadEnvironment roadEnvironment;
		public Enum_RoadDeleteType roadDeleteType;
		///<summary>
		///在前面生成，后面删除时使用的prefab路径
		/// </summary>
		public string strPrefabPath;
		/// <summary>
		/// 保存当前路段在初始化随机创建是，其所被旋转的角度。
		/// 作为道具重新定位吸附点旋转的依据
		/// </summary>
		public int iCurrentRotateEulerAngle = 0;
		/// <summary>
		/// 角色位置微调
		/// </summary>
		public GameObject objPlayerPositionAdjust;
		[HideInInspector]
		/// 上一个节点连接当前节点连接 转弯方向
		public Enum_RoadDirection turnDir = Enum_RoadDirection.None;
		[HideInInspector]
		/// 需要继续跟随下一个直路节点
		public int iNeedFollowStraight;
		/// <summary>
		/// 左转园心位置
		/// </summary>
		public Transform transLeftYuanXin;
		/// <summary>
		/// 右转园心位置
		/// </summary>
		public Transform transRightYuanXin;
		/// <summary>
		/// 当前转弯的园心
		/// </summary>
		private Transform transCurrentYuanXin;
		public Transform transGround;
		
		 
		// next
	    public RoadNode next;
		// previous
	    public RoadNode previous;
		// TRoad引用
		public RoadNode next2;
		/// <summary>
		/// 可以转弯方向
		/// </summary>
		private byte bRoadAbleTurnDirection;
		[HideInInspector]
		public Transform transTrunTriggerParent;
		private ItemGroupNode boundItemGroupNode;
		[HideInInspector]
		public int iCounterKey;
		/// 道路删除请求后, 转移父物体, 对象池再处理
		private Transform transParentAfterDele;
		private bool isDestroy = false;
		public static int iIndex = 1;
		/// <summary>
		/// Each non-null assignment takes 56 off the group's iConnectStraightRelease and adds one
		/// to iConnectRoadNum, so assigning the same group twice counts it twice. OnSpawned clears
		/// the backing field directly and leaves the group's counters as they are.
		/// </summary>
		public ItemGroupNode boundItemGroup
		{
			get
			{
				return boundItemGroupNode;
			}
			set
			{
				boundItemGroupNode = value;
				if(boundItemGroupNode)
				{
					boundItemGroupNode.iConnectStraightRelease -= 56;
					boundItemGroupNode.iConnectRoadNum++;
				}
			}
		}
		// Use this for initialization
		void Awake () 
		{
			// Straight, Hole and Incomplete share code 1, Left and TShape share 4, and Right gets
			// 8. A shape not listed here leaves the code at 0.
			switch (roadShape) {
			case Enum_RoadShape.Straight:
				bRoadAbleTurnDirection = 1;
				break;
			case Enum_RoadShape.Left:
				bRoadAbleTurnDirection = 4;
				break;
			case Enum_RoadShape.Right:
				bRoadAbleTurnDirection = 8;
				break;
			case Enum_RoadShape.TShape:
				bRoadAbleTurnDirection = 4;
				break;
			/// 10月18日加入需求，路上有锅盖洞，类似一段直路，车可以从他身上过 2
			case Enum_RoadShape.Hole:
				bRoadAbleTurnDirection = 1;
				break;
			/// 碎路类似一段直路，用来衔接场景
			case Enum_RoadShape.Incomplete:
				bRoadAbleTurnDirection = 1;
				break;
			}
			
			/// 角色位置微调
			if(objPlayerPositionAdjust == null)
			{
				// A child named PlayerPositionAdjust is used only when nothing was assigned in the
				// inspector.
				Transform trans = transform.FindChild("PlayerPositionAdjust") as Transform;
				if(trans)
				{
					objPlayerPositionAdjust = trans.gameObject;
				}
			}
		}
		
		// Use this for initialization
		void Start () 
		{
		    
		}
		
		void OnSpawned()
		{
			boundItemGroupNode = null;
		}
		
		void OnDespawned()
		{
			Reset();
			
		}
		
		/// <summary>
		/// 重置
		/// </summary>
		public void Reset()
		{
			// Undoes the state a run leaves behind: the deletion guard set by PrepareDele, the
			// turn direction, and the colliders that RoadTrigger switches off at a turn.
			isDestroy = false;
			turnDir = Enum_RoadDirection.None;
			roadDeleteType = Enum_RoadDeleteType.None;
			gameObject.SetActive(true);
			RoadTrigger[] listTrigger = transform.GetComponentsInChildren<RoadTrigger>();
			for(int i = 0; i < listTrigger.Length; i++)
			{
				listTrigger[i].collider.enabled = true;
			}
		}
		
		public void ResetNode()
		{
			previous = null;
			next = null;
			next2 = null;
		}
		
		/// <summary>
		/// 获取此路可以转弯的方向
		/// </summary>
		public byte GetAbleTurnDir()
		{
			return bRoadAbleTurnDirection;
		}
		
		/// <summary>
		/// 是否T路
		/// </summary>
		public bool IsTRoad()
		{
			return roadShape == Enum_RoadShape.TShape;
		}
		
		/// <summary>
		/// 重载Equals
		/// </summary>
		public override bool Equals(object o)
		{
			// Two nodes are equal when their transforms share a name, so segments in different
			// groups with the same number name compare equal.
			RoadNode n = o as RoadNode;
			if(n == null)
			{
				return false;
			}
			return transform.name.Equals(n.transform.name);
		}

		/// <summary>
		/// 重载HashCode
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
		
		public void SetYuanXin(Enum_RoadTrigger type)
		{
			// Only the two turn trigger types pick a center; any other type keeps the previous
			// one.
			switch(type)
			{
				case Enum_RoadTrigger.TrunLeft:
					transCurrentYuanXin = transLeftYuanXin;
					break;
				case Enum_RoadTrigger.TrunRight:
					transCurrentYuanXin = transRightYuanXin;
					break;
			}
		}
		
		/// <summary>
		/// 获得转弯园心
		/// </summary>
		public Transform GetYuanXin()
		{
			return transCurrentYuanXin;
		}
		
		/// <summary>
		/// 准备删除
		/// </summary>
		public int PrepareDele(float delay, Transform parent)
		{
			// The isDestroy guard makes a second request return -1 without scheduling another
			// deletion. Reset clears the guard when the pool despawns the node.
			if(isDestroy)
			{
				return -1;
			}
			isDestroy = true;
			roadDeleteType = Enum_RoadDeleteType.PrepareDele;
			transParentAfterDele = parent;
			iCounterKey = TimeCounter.AddTimeData(delay, DeleteRoad, null, false, true);
			return iCounterKey;
		}
		
		private void DeleteRoad(List<object> list)
		{
			// This node's own links are cleared before it goes back under the parent stored by
			// PrepareDele. Neighbours that still point to it are not touched here.
			ResetNode();
			ObjectManager.Destroy("Road", transform, transParentAfterDele);
		}
	    
	}
}
