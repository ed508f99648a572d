/*
 * Shows one mission row on the account screen: either a completion notice when isOveredMission is
 * set, or the mission description with its progress and coin reward. Start hides the completion
 * label, then chooses between the two displays, and SetLebel can be called again later to refresh
 * the row. The reward click records this row's id on accRoot before passing the id and condition
 * to accRoot.ClickMission.
 */
using UnityEngine;

public class AccountMissionLine : MonoBehaviour 
{
    public UILabel label;
    public UILabel label_key;
    public UILabel label_jiangli;//奖励
    public UILabel label_over;//任务已完成显示
    
    public int id;
    public AccountRoot accRoot;
    public GameObject objKey;
    
    
    public MissionCondition con;
    public GameObject objBorder3;
    public bool isOveredMission;

    private SomeCode.Enum_PayCodeType ID_SomeCode = SomeCode.Enum_PayCodeType.跳过任务;
    private AndroidManager.Enum_PayID ID_androidPay = AndroidManager.Enum_PayID.跳过任务;
   
	// Use this for initialization
	void Start () 
    {
        label_over.gameObject.SetActive(false);
        if (isOveredMission)
        {
            EndMission();
        }
        else
        {
            SetLebel(false);
        }
	}

    public void ClickKey()//点击了跳过
    {
    }

    //**********************************************设置任务内容*****************************************
    public void SetLebel(bool isInit)
    {
        // The finished flag is checked again here, so calling SetLebel after isOveredMission is
        // set switches the row to the completion display.
        if (isOveredMission)
        {
            EndMission();
        }
        else
        {
            label_over.gameObject.SetActive(false);
            label.gameObject.SetActive(true);
            label_jiangli.gameObject.SetActive(true);

            // With no condition or no label, the text is left as it was; only the labels'
            // visibility changes.
            if (con != null && label != null)
            {
                string str_jiangli = "奖励金币: " + dradevan.Tools.ConstValue.strColor_yellow + con.iAwardMoney + "[-]";
                // isInit skips the mission data lookup and shows a fixed "0/target" progress, with
                // 0 in red and the target in yellow; "[-]" closes each NGUI colour tag.
                if (isInit)
                {
                    label.text = con.strDescription + "  " + dradevan.Tools.ConstValue.strColor_red + 0 + "[-]" + "/" + dradevan.Tools.ConstValue.strColor_yellow + con.iConditionNum + "[-]";
                    label_jiangli.text = str_jiangli;
                }
                else
                {
                    // Outside init, the progress text comes from GodBLL.missionData for this
                    // condition.
                    string state = GodBLL.missionData.GetMissionState(con);

                    label.text = con.strDescription + "  " + state;
                    label_jiangli.text = str_jiangli;
                }
            }
        }
    }

    //**********************************************点击三个按钮的操作*****************************************

    private void ClickJiangLi()//任务完成点击了领取按钮
    {
        objBorder3.SetActive(false);
        // The index is stored before ClickMission is called, so AccountRoot can read which row was
        // clicked while it handles the call.
        accRoot.indexMissionClick = id;
        accRoot.ClickMission(id, con);
    }

    //**********************************************任务任务后表现*****************************************
    private void EndMission()
    {
        label_over.gameObject.SetActive(true);
        label_over.text = "该等级任务已经全部完成";
        // In the finished state the key button, description and reward labels are hidden, and only
        // the completion text stays visible.
        objKey.SetActive(false);
        label.gameObject.SetActive(false);
        label_jiangli.gameObject.SetActive(false);
    }
}
