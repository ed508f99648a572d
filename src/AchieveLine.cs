/*
 * Displays one achievement row. Set copies a MissionCondition's name, description, progress text
 * and point value into four labels, then calls Init, which shows exactly one of three buttons for
 * the row's state. ClickGetAchieve claims the reward through the shared mission data. On success
 * it redraws this row, the parent AchieveRoot's point label and the coin display.
 */
using UnityEngine;

public class AchieveLine : MonoBehaviour {

    public AchieveRoot achieveRoot;
    public GameObject button1;
    public GameObject button2;
    public GameObject button3;

    public UILabel label_text;
    public UILabel label_text2;
    public UILabel label_text3;
    public UILabel label_text4;

    public MissionCondition con;
    /// <summary>
    /// AchieveRoot.Init overwrites this with the row's zero-padded load index, such as "0003".
    /// </summary>
    public string ID = "0000"; //必须要取得ID
    /// <summary>
    /// Holds the last state passed to Init as an int; AchieveRoot.OneKeyGet reads it to find rows
    /// to claim.
    /// </summary>
    public int iState = -1;

    void Start () {
	}

    #region 设定成就描述

    public void Set(MissionCondition con)
    {
        this.con = con;

        this.Init(con.enumChengJiuState);
        label_text.text = con.strName;

        label_text3.text = con.description;

        label_text2.text = GodBLL.missionData.GetChengJiuState(con);
        
        ushort point = GodBLL.missionData.GetChengJiuPoint(con);

        label_text4.text = "成就点:[00ff00]" + point + "[-]";
    }

    #endregion

    #region 设定成就按钮状态

    /// <summary>
    /// A state outside the three handled cases leaves the buttons as they were.
    /// </summary>
    public void Init(MissionCondition.Enum_ChengJiuState state)
    {
        iState = (int)state;

        switch(state)
        {
            case MissionCondition.Enum_ChengJiuState.Finished:
                button1.SetActive(true);
                button2.SetActive(false);
                button3.SetActive(false);
                break;
            case MissionCondition.Enum_ChengJiuState.Unfinished:
                button2.SetActive(true);
                button1.SetActive(false);
                button3.SetActive(false);
                break;
            case MissionCondition.Enum_ChengJiuState.YiLingQu:
                button3.SetActive(true);
                button1.SetActive(false);
                button2.SetActive(false);
                break;
        }
    }

    #endregion

    #region 点击领取

    public void ClickGetAchieve()
    {
        //领取奖励
        if (GodBLL.missionData.LingQuChengJiu(con))
        {
            achieveRoot.InitFlash();


            GodBLL.missionData.CheckAllChengJiu(true);

            // Re-reads con's state after the claim, so the button shown matches whatever the
            // mission data now holds.
            this.Init(this.con.enumChengJiuState);
            achieveRoot.DrawChengJiu();
            GodBLL.ins.anchorRT.DrawJinBi();
        }
    }

    #endregion

    #region 自定义

    #region 动画结束【方法】

    public void End()
    {
        Debug.Log("点击领取后 延迟切换 button显示状态");
    }


    #endregion

    #endregion


}
