/*
 * Builds the three mission slots when the panel starts and refills a slot after its mission is
 * claimed. Slot positions come from pos, and new entries are animated in from the left with the
 * node's TweenPosition. Mission selection and saving are left to GodBLL.missionData.
 */
using UnityEngine;
using static CollectData;

public class MissionView_New : MonoBehaviour
{
    /// <summary>
    /// This reference, not this component, is what each node gets as its owner for later refresh
    /// and ClickGo calls.
    /// </summary>
    public MissionView_New mission = null;
    public GameObject objCamera;
    public GameObject objParent;

    private MissionCondition[] con;


    /// <summary>
    /// x, the top slot's y and the spacing: slot i sits at (-80, 120 - i*225), giving y values of
    /// 120, -105 and -330.
    /// </summary>
    int[] pos = { -80, 120, 225 };

    void Start()
    {
        this.InitMissionPos();
    }

    //初始化任务位置
    private void InitMissionPos()
    {
        // Mission data is checked before arrCurrentMissionData is read, so the slots see the
        // current state.
        GodBLL.missionData.CheckMission();

        int size = 3;
        con = new MissionCondition[size];
        
        string strPrefab = "Mission_Node";

        for (int i = 0; i < size; i++)
        {
            con[i] = GodBLL.missionData.arrCurrentMissionData[i];
            Transform t = dradevan.Tools.ConstTools.LoadNewPrefab(strPrefab, Enum_PrefabType.UI, objParent.transform);

            // A node prefab is created for every slot, but it is positioned and filled only when
            // that slot has a mission.
            if (con[i] != null && t)
            {
                t.name = strPrefab + "_" + i;
                t.localPosition = new Vector3(pos[0], pos[1] - i * pos[2], 0);
                t.GetComponent<MissionNode_New>().InitData(i, con[i], mission);
            }
        }
    }

    //当完成之前一个任务后刷新,
    public bool RefreshNewMission(int index)
    {
        con[index] = null;

        // The next mission in the slot's chain has the stored order plus one.
        int newOrder = GodBLL.missionData.index_mission_order[index] + 1;

        con[index] = GodBLL.missionData.GetNewMission(index, newOrder);

        string strPrefab = "Mission_Node";

        if (con[index] != null)
        {
            Transform t = dradevan.Tools.ConstTools.LoadNewPrefab(strPrefab, Enum_PrefabType.UI, objParent.transform);
            t.name = strPrefab + "_" + index;
            MissionNode_New mission = t.GetComponent<MissionNode_New>();
            mission.InitData(index, con[index], this.mission);

            // The tween begins two screen widths to the left at the slot's own height and ends at
            // the slot position.
            mission.tp.from = new Vector3(-Screen.width * 2, pos[1] - index * pos[2], 0);
            mission.tp.to = new Vector3(pos[0], pos[1] - index * pos[2], 0);
            mission.tp.enabled = true;

            GodBLL.missionData.SetNewMission(con[index], index);

            return true;
        }
        else
        {
            return false;
        }
    }

}
