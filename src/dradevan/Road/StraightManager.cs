/*
 * Creates and holds a level's straight road groups. ParseStream reads the group count, then lets
 * each StraightGroup read its own part of the stream in turn. CreateCameraPathGroup can add a
 * fixed group of start roads and keeps their camera path name. GetStraightList returns the groups
 * without that start group.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using dradevan.Tools;

namespace dradevan.Road
{
	public class StraightManager : MonoBehaviour
	{
		public System.Collections.Hashtable tableStraightGroup;
		public bool isHaveCamearPath = false;
		public string strCameraPathName = string.Empty;
		// Use this for initialization
		void Start ()
		{
		    
		}
		
		public void CreateCameraPathGroup(Enum_StartRoadType type)
		{
			if (type == Enum_StartRoadType.None)
			{
				return;
			}
			isHaveCamearPath = true;
			// The enum value minus one selects the row in arrCameraPathName and arrStartRoad, so a
			// type with value 1 uses row 0.
			int index = (int)type;
			index = index - 1;
			
			strCameraPathName = ConstValue.arrCameraPathName[index];
			
			string prefabName = "StraightGroup";
			
			Transform trans = ObjectManager.LoadPrefab(RoadManager.strPoolName, prefabName, transform);
			trans.name = "CameraPathGroup";
			StraightGroup script = trans.GetComponent<StraightGroup>();
			script.isCameraPathRoad = true;
			
			
			Transform roadTransTemp = null;
			
			int iChildCount = ConstValue.arrStartRoad.GetLength(1);
			// Roads are placed in world space so the last one ends just before z 0; three roads go
			// to z -167.7, -111.8 and -55.9. They are not renamed or linked.
			Vector3 pos = new Vector3(0, 0, -(55.9f * iChildCount));
			
			for(int i = 0; i < iChildCount; i++)
			{
				prefabName = ConstValue.arrStartRoad[index, i].ToString();
				
				roadTransTemp = StraightGroup.CreateRoad(RoadManager.strPoolName, prefabName, trans);
				
				roadTransTemp.position = pos;
				
				pos.z += 55.9f;
			}
		}
		
		public void ParseStream(BinaryReader r, string[] arrPrefabName, string poolName)
		{
			int iChildCount = r.ReadInt16();
			string prefabName = "StraightGroup";
			tableStraightGroup = new System.Collections.Hashtable();
			for(int i = 0; i < iChildCount; i++)
			{
				Transform trans = ObjectManager.LoadPrefab(poolName, prefabName, transform);
				
				StraightGroup script = trans.GetComponent<StraightGroup>();
				if(script)
				{
					script.ParseStream(r, arrPrefabName, poolName);
					// Keyed by the unpadded index string, such as "7"; a repeated index makes
					// Hashtable.Add throw.
					tableStraightGroup.Add(script.iStraightGroupIndex.ToString(), script);
				}
			}
		}
		
		/// <summary>
		/// 获得每节直路集合
		/// 最终输出直路集合不包含起始直路指定摄像机镜头路线
		/// 第一节直路是真实的
		/// 最后一节表现直路
		/// </summary>
		public List<StraightGroup> GetStraightList()
		{
			List<StraightGroup> listStraight = new List<StraightGroup>();
			
			// Called without its includeInactive flag, GetComponentsInChildren leaves out inactive
			// groups.
			StraightGroup[] array = transform.GetComponentsInChildren<StraightGroup>();
			
			listStraight.AddRange(array);
			
			if(isHaveCamearPath)
			{
				// Only the first camera path group found is removed.
				for(int i = 0; i < listStraight.Count; i ++)
				{
					if(listStraight[i].isCameraPathRoad)
					{
						listStraight.RemoveAt(i);
						break;
					}
				}
			}

			
			return listStraight;
		}
	    
	}
}
