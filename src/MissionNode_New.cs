/*
 * Shows one mission entry on the mission panel and runs its buttons. InitData fills the labels,
 * icon and key objects from a MissionCondition and keeps the slot index, the reward item and the
 * coin cost. Claiming, either directly or after paying coins through ClickOver_SDK, adds the coin
 * and item rewards and then asks the owning MissionView_New to put a new mission in the same slot.
 * ClickGo leaves the panel for stage selection and blocks repeated entry through the shared
 * GodBLL.viewButtom state.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using static CollectData;
using dradevan.Item;
using dradevan.Tools;
using static Umeng.GA;

public class MissionNode_New : MonoBehaviour
{
    public TweenPosition tp = null;

    /// <summary>
    /// Receives the reward-claim result: RefreshNewMission on it decides whether this node is
    /// replaced and destroyed.
    /// </summary>
    private MissionView_New missionView;
    private MissionCondition con;

    public GameObject objKey1;
    public GameObject objKey2;
    public GameObject objKey3;

    public UILabel label_name;
    public UILabel label_miaoshu;
    public UILabel label_jinbi;
    public UILabel label_jinbi_xiaohao;

    public UILabel label_daoju_jiangli;
    public UISprite spriteIcon;

    private int index;
    private string daoju_name = string.Empty;
    private int daoju_num;
    private int jinbi_xiaohao;
    private Enum_ItemID itemID;

    void Start()
    {

    }

    /// <summary>
    /// Must run before any click handler, because it sets con, missionView, itemID, daoju_num and
    /// jinbi_xiaohao, which the handlers read.
    /// </summary>
    public void InitData(int index, MissionCondition con, MissionView_New missionView)
    {
        this.index = index;
        this.con = con;
        this.missionView = missionView;

        // strAwardItem has the form "itemId*count"; for "5*3" the reward is item 5, three times,
        // and the label later reads the item name followed by "x3".
        string[] arrData = con.strAwardItem.Split('*');

        int iteID = int.Parse(arrData[0]);

        itemID = (Enum_ItemID)iteID;

        daoju_name = Text.arrItemName[iteID];
        daoju_num = int.Parse(arrData[1]);
        jinbi_xiaohao = con.iJinBi_XiaoHao;

        // A finished mission shows only objKey3; an unfinished one shows objKey1, objKey2 and the
        // coin cost label instead.
        if (con.attrFinish)
        {
            objKey1.SetActive(false);
            objKey2.SetActive(false);
            objKey3.SetActive(true);
        }
        else
        {
            objKey1.SetActive(true);
            objKey2.SetActive(true);
            objKey3.SetActive(false);
            label_jinbi_xiaohao.text = "消耗: " + con.iJinBi_XiaoHao + "金币";
        }
        spriteIcon.spriteName = ConstValue.GetPngNameItem(itemID);

        label_daoju_jiangli.text = daoju_name + "x" + daoju_num;

        label_name.text = con.strName;
        label_miaoshu.text = con.strDescription + "  " + GodBLL.missionData.GetMissionState(con);
        label_jinbi.text = "奖励金币: " + ConstValue.strColor_yellow + con.iAwardMoney + "[-]";
    }


    /// <summary>
    /// On a successful payment it grants the same rewards as a normal claim; any other result only
    /// writes a log line.
    /// </summary>
    private void CallPayCallBack(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            ClickOver_JiangLi();
        }
        else
        {
            Debug.Log("----------------购买失败");
        }
    }

    /// <summary>
    /// Adds the coin reward, redraws the coin display and adds the reward items, in that order,
    /// before the slot is refreshed.
    /// </summary>
    public void ClickOver_JiangLi()
    {
        //-----------------友盟统计-------------
        CountTools.UM_EarnCoin(this.con.iAwardMoney, BonusSource.任务奖励);//友盟统计

        GodBLL.publicData.JinBi_Add(con.iAwardMoney);
        GodBLL.ins.anchorRT.DrawJinBi();
        GodBLL.publicData.ChangeItemNum(this.itemID, daoju_num);

        // The node is saved away and destroyed only when a follow-up mission exists; if
        // RefreshNewMission returns false this node stays on screen.
        if (missionView.RefreshNewMission(index))
        {
            GodBLL.missionData.SaveMissionData(true);
            DestroyImmediate(gameObject);
            return;
        }
    }

    public void ClickOver_SDK()
    {
        // With enough coins the cost is taken off before the rewards are added; without enough, a
        // yes/no box opens and its yes button runs TuiSong_LiBao.
        if (GodBLL.publicData.attrJinBi >= jinbi_xiaohao)
        {
            GodBLL.publicData.JinBi_Cut(jinbi_xiaohao);
            ClickOver_JiangLi();

        }
        else
        {
            Transform tran = MessageBox.ShowMessageBox(MessageBox.Enum_Type.ButtonYesNo, "您的金币不足\n是否购买", TuiSong_LiBao, null);
            MessageBox.SetMessageBox(tran, MessageBox.Enum_ButtonFlash.None, "是", "否", "slsb-an-z1", "slsb-an-z2", "zjm-an-z1", "zjm-an-z2");
        }
    }

    private void TuiSong_LiBao()
    {
        GodBLL.ins.libaoView.TuiSong_TuHao();
    }

    //立即挑战 以此为准
    public void ClickGo()
    {
        // Leaves at once if stage selection is already the current view, so repeated taps do
        // nothing.
        if (GodBLL.viewButtom == Enum_viewButtom.SelectStage)
            return;
        GodBLL.viewButtom = Enum_viewButtom.SelectStage;

        Transform tran = null;

        // A pending story wins over teaching mode; only when neither applies is the game entered
        // directly through MainMenuBLL.
        if (StoryBLL.IsShowStory())
        {
            tran = ConstTools.NewPrefab(Enum_PrefabName.StoryRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
        }
        else if(ConstValue.isTeachModel)
        {
            tran = ConstTools.NewPrefab(Enum_PrefabName.BigLoadingRoot.ToString(), Enum_PrefabType.UI, Enum_PoolName.UI.ToString());
            ConstValue.isPlaySelectStage = true;
        }
        else
        {
            MainMenuBLL.ins.OnEnterGame();
        }

        // This test is separate from the one above, so teaching mode clears the main-menu buttons
        // even when the story branch ran.
        if (ConstValue.isTeachModel)
        {
            GodBLL.ins.Clear_ButtionCS_Mainmenu();
        }
        else
        {
            GodBLL.ins.button_cs.QieHuan_Icon();
            if (missionView)
                DestroyImmediate(missionView.gameObject);
        }
    }
}
