/*
 * Simpler mission row that shows the condition's name with its stage star state from
 * GodBLL.missionData. On the key click it passes id and condition to accRoot.ClickMission, and
 * logs instead when no condition is set.
 */
using UnityEngine;

public class AccountMissionLine1 : MonoBehaviour 
{
    public UILabel label;
    
    public int id;
    public AccountRoot accRoot;
    public GameObject objKey;
    public MissionCondition con;

	// Use this for initialization
	void Start () 
    {
        SetLebel();
	}

    public void ClickKey()//点击了跳过
    {
        Debug.Log("id = " + id + "   accRoot: " + accRoot);
        if (con != null)
        {
            accRoot.ClickMission(id, con);
        }
        else
        {
            Debug.Log("结算任务数据错误");
        }
    }

    public void SetLebel()
    {
        if (con != null && label != null)
        {
            label.text = con.strName + "  " + GodBLL.missionData.GetStageStarState(con, true);
        }
    }
}
