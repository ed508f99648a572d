/*
 * Forwards the player's trigger events on a road segment to RoadManager. A turn trigger switches
 * off the turn colliders once a turn starts, and a Border exit switches them back on.
 */
using UnityEngine;

namespace dradevan.Road
{
	public class RoadTrigger : MonoBehaviour
	{
		public Enum_RoadTrigger type;
		public RoadNode roadNode;
		private bool isExit = false;
		// Use this for initialization
		void Awake () 
		{
			
		}
		
		// Use this for initialization
		void Start () 
		{
		    
		}
		
		void OnDespawned () 
		{
			isExit = false;
		}
	    
		public void OnTriggerEnter(Collider colliderObj)
		{
			if(!colliderObj.tag.Equals("Player"))
			{
				return;
			}
			
			// A turn trigger disables every collider under its parent, itself included, and stores
			// that parent on the node so a Border exit can re-enable them. Input triggers are
			// never forwarded.
			switch(type)
			{
				case Enum_RoadTrigger.TrunLeft:
				case Enum_RoadTrigger.TrunRight:
					roadNode.SetYuanXin(type);
					TurnColliderEvent(false, transform.parent);
					roadNode.transTrunTriggerParent = transform.parent;
					break;
				case Enum_RoadTrigger.CloseInput:
				case Enum_RoadTrigger.OpenInput:
					return;
				default:
					break;
			}
			
			RoadManager.ins.OnTriggerEnterEvent(type, roadNode);
		}
		
		public void OnTriggerExit(Collider colliderObj)
		{
			if(!colliderObj.tag.Equals("Player"))
			{
				return;
			}
			
			switch(type)
			{
				case Enum_RoadTrigger.Border:
					if(roadNode && roadNode.transTrunTriggerParent)
					{
						TurnColliderEvent(true, roadNode.transTrunTriggerParent);
					}
					break;
			}
			
			// An exit is reported once per spawn. When the global lock blocks it, isExit stays
			// false, so a later exit can still be reported.
			if(isExit)
			{
				return;
			}
			
			if(GameMainBLL.ins.isLockAllTrigger)
			{
				return;
			}
			
			RoadManager.ins.OnTriggerExitEvent(type, roadNode);
			isExit = true;
		}
		
		private void TurnColliderEvent(bool enabled, Transform parent)
		{
			for(int i = 0; i < parent.childCount; i++)
			{
				parent.GetChild(i).collider.enabled = enabled;
			}
		}
	}
}
