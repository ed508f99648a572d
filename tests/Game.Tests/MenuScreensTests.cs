/*
 * Drives the main menu's screens by taps from the start's scene: the leaderboard, the redeem code,
 * the name input, settings, notices, popups, the quit prompt and the analytics call. Saved state
 * is set through PlayerPrefs before the scene is built, and Restart rebuilds the scene to show
 * what survives. Most checks read the screen as lines of the form "path: text".
 */
using System;
using System.IO;
using UnityEngine;
using dradevan.Tools;
using Xunit;

// The main menu's screens, opened by taps from the start's scene.
public class MenuScreensTests : TestEnv
{
    /// <summary>
    /// Builds the start's scene and runs 60 frames so its menu is up before any tap.
    /// </summary>
    static void Menu() { Program.BuildScene(); EngineLoop.RunFrames(60); }
    /// <summary>
    /// True only if the first AudioSource found exists and is playing.
    /// </summary>
    static bool Music() { AudioSource a = UnityEngine.Object.FindObjectOfType<AudioSource>(); return a != null && a.isPlaying; }
    /// <summary>
    /// Unlike Assert.Contains on the screen, this matches any line that merely contains the text.
    /// </summary>
    static bool Shows(string str) { return Program.Screen().Exists(s => s.Contains(str)); }

    [Fact]
    public void LeaderboardListsThePageInOrderWithThePlayersBest()
    {
        // left by an earlier endless run: tutorial done, endless open, a name and a best of 500 m
        PlayerPrefs.SetFloat("KeyVersion", 1f);
        PlayerPrefs.SetInt("KeyFinishTeach", 1);
        PlayerPrefs.SetInt("KeyEndlessState", 1);
        PlayerPrefs.SetString("KeyPlayerName", "Tester");
        PlayerPrefs.SetInt("KeyEndlessHighScore", 500);
        Menu();
        Steps("click:Btn_New_2", "click:Btn_New_2");

        PaiHangLine[] arrLine = UnityEngine.Object.FindObjectsOfType<PaiHangLine>();
        Assert.Equal(10, arrLine.Length);
        // Reads the number between the colour tags: "[ffffff]12[-]" splits into "", "ffffff",
        // "12", "-", "", so index 2 gives 12.
        Func<UILabel, int> num = l => int.Parse(l.text.Split('[', ']')[2]);
        for (int i = 1; i < arrLine.Length; i++)
        {
            // Ranks rise by exactly one down the page while scores never rise.
            Assert.Equal(num(arrLine[i - 1].label_text1) + 1, num(arrLine[i].label_text1));
            Assert.True(num(arrLine[i - 1].label_text3) >= num(arrLine[i].label_text3));
        }
        // The player's own line is the one whose name is shown in green.
        PaiHangLine me = Array.Find(arrLine, l => l.label_text2.text == "[00ff00]Tester[-]");
        Assert.Equal(500, num(me.label_text3));
    }

    [Fact]
    public void RedeemRefusesAWrongCodeAndAnEmptyOne()
    {
        Menu();
        // An eight-digit code that is not valid opens the message box with the wrong-code text.
        Steps("click:Btn_New_5", "type:Input_DuiHuan=12345678", "click:UI_Setting/Btn_DuiHuan");
        Assert.True(Shows("MessageBox/Label: 兑换码错误\n请重新输入"));
        // An empty code opens no message box but a popup with the length rule, and it grants
        // nothing: no saved key and no coins.
        Steps("click:ButtonMiddle", "type:Input_DuiHuan=", "click:UI_Setting/Btn_DuiHuan");
        Assert.False(MessageBox.isShow);
        Assert.True(Shows("GamePopupRoot/List/BaseItem(Clone)/Body/MissionFinish/Title: 兑换码长度为8位\n请重新输入"));
        Assert.False(PlayerPrefs.HasKey(Enum_ActivationSequenceType.ASType_FengMianDuiHuan_Normal.ToString()));
        Assert.Equal(0, GodBLL.publicData.attrJinBi);
        // the popup opens, then closes by itself
        EngineLoop.RunFrames(120);
        Assert.False(Shows("请重新输入"));
    }

    [Fact]
    public void NameIsKeptACensoredOneRefusedAndAnEmptyOneTakesTheDefault()
    {
        Menu();
        // opened as the endless run's account screen opens it
        ConstTools.NewPrefab("InputNameRoot", Enum_PrefabType.UI, "UI");
        // A censored name is refused with a message and nothing is saved.
        Steps("type:InputNameRoot/Input=Xblockedname", "click:InputNameRoot/Btn_OK");
        Assert.True(Shows("MessageBox/Label: 名字含有敏感词"));
        Assert.False(PlayerPrefs.HasKey("KeyPlayerName"));
        Steps("click:ButtonMiddle", "type:InputNameRoot/Input=Tester", "click:InputNameRoot/Btn_OK");
        Assert.Null(GameObject.Find("InputNameRoot"));
        // The name must be read back from the saved prefs after the scene is rebuilt.
        Restart();
        Assert.Equal("Tester", ConstValue.strPlayerName);
        ConstTools.NewPrefab("InputNameRoot", Enum_PrefabType.UI, "UI");
        // Confirming with the field left empty saves the default name.
        Steps("click:InputNameRoot/Btn_OK");
        Assert.Equal("火焰神", PlayerPrefs.GetString("KeyPlayerName"));
    }

    [Fact]
    public void QualityAndSoundSurviveARestart()
    {
        Menu();
        Assert.True(Music()); // the menu's music
        // Picks low quality and turns music and effects off.
        Steps("click:Btn_New_5", "click:UI_Setting/Btn_Phone1", "click:UI_Setting/Btn_Music", "click:UI_Setting/Btn_Effect");
        Restart();
        Steps("click:Btn_New_5");
        SettingUiRoot setting = UnityEngine.Object.FindObjectOfType<SettingUiRoot>();
        Assert.True(setting.objPhone1.activeSelf);
        Assert.False(setting.objPhone3.activeSelf || setting.objMusic.activeSelf || setting.objEffect.activeSelf);
        Assert.Equal((int)Enum_Quality.Low, PlayerPrefs.GetInt("KeyQuality"));
        // Both sound keys are saved as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SoundBack") + PlayerPrefs.GetInt("SoundEffect"));
        Assert.False(Music());
        // back to the defaults for the tests after this one
        Steps("click:UI_Setting/Btn_Phone3", "click:UI_Setting/Btn_Music", "click:UI_Setting/Btn_Effect");
        Assert.True(Music());
    }

    [Fact]
    public void NoticesShowTheirLinesAfterAVersionChangeAndClose()
    {
        PlayerPrefs.SetFloat("KeyVersion", 0.9f); // a prefs file of an older version
        PlayerPrefs.Save();
        // The saved version differs from the current one, so the notices open on the menu.
        Menu();
        Assert.Contains("God/UI/UI_GongGao/Version: 1", Program.Screen());
        Assert.Contains("God/UI/UI_GongGao/Panel/GongGao_LabelNode_1: 1、" + Text.arrGongGao[0], Program.Screen());
        Steps("click:UI_GongGao/Btn_OK");
        Assert.False(Shows("Version: 1"));
        // After closing the notices the current version has been saved to the prefs file.
        ReloadPrefs();
        Assert.Equal(ConstValue.version, PlayerPrefs.GetFloat("KeyVersion"));
    }

    // the second day's start shows the daily login; taking it earns coins
    void TakeDailyLogin()
    {
        Menu();
        Restart();
        Steps("click:Btn_Get");
    }

    [Fact]
    public void PopupsShowTheirTextAndClose()
    {
        TakeDailyLogin();
        Assert.True(Shows("PopupLabelRoot/List/BaseNode(Clone)/EarnItem/Num: 1000"));
        Assert.True(Shows("MessageBox/Label: 获得[ff0000]中彩不带点卡[-] x2"));
        // The 180 frames let the earn popup run out by itself after the message box closes.
        Steps("click:ButtonMiddle", "180");
        Assert.False(MessageBox.isShow);
        Assert.False(Shows("EarnItem/Num: 1000"));

        Steps("key:Escape");
        Assert.True(Shows("MessageBox/Label: 是否退出游戏？"));
        // The right button cancels the quit; the left one, after another Escape, sets isQuitting.
        Steps("click:ButtonRight");
        Assert.False(MessageBox.isShow || Application.isQuitting);
        Steps("key:Escape", "click:ButtonLeft");
        Assert.True(Application.isQuitting);
    }

    [Fact]
    public void CountToolsReachesTheAnalyticsWithTheEventAndItsValues()
    {
        // The console is restored in finally so that a failing login does not leave later output
        // captured.
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw); // the stand-ins log each call
        try { TakeDailyLogin(); }
        finally { Console.SetOut(old); }
        // The logged line carries the item's number, its count of 2, a value of 0 and the reward's
        // name.
        Assert.Contains("[Umeng] Bonus " + (int)dradevan.Item.Enum_ItemID.ZhongCaiBuDai + " x2 / 0 登陆奖励", sw.ToString());
    }
}
