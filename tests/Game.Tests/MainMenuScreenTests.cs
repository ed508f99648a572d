using System;
using System.Globalization;
using System.Linq;
using System.Runtime.Loader;
using UnityEngine;
using dradevan.Item;
using Xunit;

// The main menu's screens: missions, achievements, the daily first login with its timed events, the lottery.
public class MainMenuScreenTests : StageEnv
{
    const string strOther = "God/UI/UI_Button_Group/OtherParent/";

    [Fact]
    public void AMissionFinishedForCoinsPaysOutAndItsReplacementSurvivesARestart()
    {
        Restart();                                        // the first start, then the day's first start
        Restart();
        Steps("click:Btn_Get", "click:ButtonMiddle", "click:Btn_New_1");
        string strNode = strOther + "MissionView_New/Grid/Mission_Node_0/";
        Assert.Contains(strNode + "MiaoShu: 累积跳跃2次  [ff0000]0[-]/[ffff00]2[-]", Program.Screen());
        int iSkill = GodBLL.publicData.GetItemNum(Enum_ItemID.Skill);

        // the day's 1000 coins pay the 500 that finish it now; it pays 20 coins and a skill item
        Steps("click:Mission_Node_0/Key1");
        Assert.Equal(1000 - 500 + 20, GodBLL.publicData.attrJinBi);
        Assert.Equal(iSkill + 1, GodBLL.publicData.GetItemNum(Enum_ItemID.Skill));
        Assert.Contains(strNode + "Name: 疯狂下滑1", Program.Screen());

        Restart();
        Steps("click:Btn_New_1");
        Assert.Contains(strNode + "Name: 疯狂下滑1", Program.Screen());
    }

    [Fact]
    public void AFinishedAchievementShowsItsProgressAndPaysOnce()
    {
        Restart();
        // 50 deaths in runs, counted as PlayerManager counts them
        PlayerCount count = new GameObject("PlayerCount").AddComponent<PlayerCount>();
        for (int i = 0; i < 50; i++) count.PlayerDead();
        Steps("click:Btn_New_6", "60");
        Assert.Contains(Line("死亡之舞50") + "Progress: [00ff00]50[-]/50", Program.Screen());
        Assert.Contains(Line("死亡之舞200") + "Progress: [ff0000]50[-]/200", Program.Screen());

        Steps("click:" + Line("死亡之舞50") + "Btn_Get");
        Assert.Null(GameObject.Find(Line("死亡之舞50") + "Btn_Get"));
        Assert.Equal(20, GodBLL.publicData.attrJinBi);
        Assert.Contains(strOther + "ChengJiuUiRoot/ChengJiuDian: 成就点:15", Program.Screen());

        // after a restart it stays claimed and nothing more is paid
        Restart();
        Steps("click:Btn_New_6", "60");
        Assert.NotNull(GameObject.Find(Line("死亡之舞50") + "Got"));
        Assert.Null(GameObject.Find(Line("死亡之舞50") + "Btn_Get"));
        Assert.Equal(20, GodBLL.publicData.attrJinBi);
    }

    // the path of the achievement line of that name
    static string Line(string strName)
    {
        string str = Program.Screen().Single(s => s.EndsWith("/Name: " + strName));
        return str.Substring(0, str.Length - strName.Length - 6);
    }

    [Fact]
    public void TheDaysRewardIsGrantedOnceADayAndTheMayDayEventDoublesItsCoins()
    {
        Restart();
        Assert.Null(GameObject.Find("OneDayUiRoot"));    // the first login shows no calendar
        Restart();
        // a new process where dates are written day first reads the event's dates alike
        CultureInfo cultureOld = CultureInfo.CurrentCulture;
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        try
        {
            Type typeNew = new AssemblyLoadContext("dayFirst", true).LoadFromAssemblyPath(typeof(ActiveDays_CS).Assembly.Location).GetType("ActiveDays_CS");
            Assert.Equal(ActiveDays_CS.activeDayTime, typeNew.GetField("activeDayTime").GetValue(null));
        }
        finally { CultureInfo.CurrentCulture = cultureOld; }
        ActiveDays_CS.IntoDays(new DateTime(2015, 5, 1)); // the clock within the May Day event
        Steps("click:Btn_Get", "click:ButtonMiddle", "30");
        Assert.Equal(2 * 500 * 2, GodBLL.publicData.attrJinBi);
        Assert.Contains("UI Root/LiBaoView/Acitve_0/Time: 活动时间：4.30 - 5.4", Program.Screen());
        Steps("click:Acitve_0/Btn_X");
        Assert.Null(GameObject.Find("Acitve_0"));

        Restart();                                        // the same day again
        Assert.Null(GameObject.Find("OneDayUiRoot"));
        Assert.Equal(2000, GodBLL.publicData.attrJinBi);
        Assert.Equal(2, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyLoginDays.ToString()));
    }

    [Fact]
    public void EachDrawCostsADieAndAWinGrantsThePrizeBothDiceShow()
    {
        // stage 1's die, eaten on the middle lane, opens the lottery at the won result
        StartAfterTeach();
        EnterStage(1);
        Until(() => Z > 47);
        Step("swipe:left");
        Until(() => GameObject.Find("ChouJiangRoot") != null);
        Assert.Contains("God/UI/ChouJiangRoot/Time: 1", Program.Screen());
        ChouJiangBLL.iChouJiangTime = 30;                 // more dice, so that a win comes
        for (int iLeft = 29; ; iLeft--)
        {
            Steps("click:Btn_YaoJiang", "60");
            Assert.Contains("God/UI/ChouJiangRoot/Time: " + iLeft, Program.Screen());
            if (GameObject.Find("LingJiang/Get") != null) break;
            // a loss: the dice differ
            Assert.NotEqual(GameObject.Find("TouZi_0/Model").transform.localEulerAngles, GameObject.Find("TouZi_1/Model").transform.localEulerAngles);
            Steps("click:Btn_LingQu");
        }
        Assert.Equal(GameObject.Find("TouZi_0/Model").transform.localEulerAngles, GameObject.Find("TouZi_1/Model").transform.localEulerAngles);
        Enum_ItemID id = (Enum_ItemID)Array.IndexOf(Text.arrItemName, GameObject.Find("LingJiang/Get/Name").GetComponent<UILabel>().text);
        int iCoins = GodBLL.publicData.attrJinBi, iNum = GodBLL.publicData.GetItemNum(id);

        // the prize comes when its panel closes: a bag of coins, or one item
        Steps("click:Btn_LingQu");
        bool isBag = id == Enum_ItemID.ZhongCaiBuDai || id == Enum_ItemID.DaCaiBuDai;
        Assert.Equal(iCoins + (id == Enum_ItemID.ZhongCaiBuDai ? 500 : isBag ? 2000 : 0), GodBLL.publicData.attrJinBi);
        Assert.Equal(iNum + (isBag ? 0 : 1), GodBLL.publicData.GetItemNum(id));
    }
}
