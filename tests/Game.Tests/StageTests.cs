using System;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Xunit;

// Stage 1 played from the main menu as the start plays it: stage select, loading, the run, the result.
public abstract class StageEnv : TestEnv
{
    // a game that has done its tutorial, at the main menu
    protected void StartAfterTeach()
    {
        PlayerPrefs.SetFloat(Enum_PlayerPrefsKey.KeyVersion.ToString(), ConstValue.version);
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString(), 1);
        Program.BuildScene();
        EngineLoop.RunFrames(300);
    }

    protected static void Until(Func<bool> done, int iMax = 3000)
    {
        for (int i = 0; i < iMax && !done(); i++) EngineLoop.RunFrame();
        Assert.True(done());
        EngineLoop.RunFrames(2);
    }

    protected static void Step(string strStep, int iFrames = 30)
    {
        Program.Step(strStep);
        EngineLoop.RunFrames(iFrames);
    }

    // stage select, a stage, the start panel, until the hero runs
    protected static void EnterStage(int iStage)
    {
        Step("click:Btn_New_2", 200);
        Step("click:StageNode" + iStage);
        Step("click:Btn_Start");
        Until(() => PlayerManager.ins && PlayerManager.ins.transform.position.z > 1);
    }

    protected static float Z { get { return PlayerManager.ins.transform.position.z; } }
}

public class StageTests : StageEnv
{
    [Fact]
    public void StageOneRunsOnSwipesToItsResultAndStageSelectShowsItsStar()
    {
        StartAfterTeach();
        EnterStage(1);
        Until(() => Z > 47);
        // the die and the magnet on the middle lane
        Assert.Equal(1, ChouJiangBLL.iChouJiangTime);
        Assert.Equal(1, PlayerManager.ins.playerCount.GetItemNum(Enum_ItemID.CiTie));
        Assert.NotEqual(-1, PlayerManager.ins.iCiTieKey);

        Step("swipe:left", 20);
        Assert.Equal(Enum_PlayerCurrentRoad.Left, PlayerManager.ins.playerCurrentRoad);
        Assert.Equal(-2.55f, PlayerManager.ins.transform.position.x, 2);
        Step("swipe:up", 10);
        Assert.True(PlayerManager.ins.transform.position.y > 0.3f);
        Until(() => PlayerManager.ins.GetMoveState() == Enum_PlayerMoveState.sprint);
        Step("swipe:down", 10);
        Assert.Equal(Enum_PlayerMoveState.crouch, PlayerManager.ins.GetMoveState());
        // the middle lane's three coins and the right lane's three that the magnet pulled
        Assert.Equal(6, GodBLL.publicData.attrJinBi);
        Assert.Equal(6, PlayerManager.ins.playerCount.GetItemNum(Enum_ItemID.Coin));

        // past the obstacle on the left lane to the finish: the result opens the lottery for the die
        Until(() => Program.Screen().Contains("God/UI/ChouJiangRoot/Time: 1"));
        Assert.Contains("God/UI/GameAccountUiRoot/RT/Anchor-RT 2/JinBi/NumRunning: 6", Program.Screen());
        Assert.Equal(2, PlayerPrefs.GetInt("keyStageMax"));
        Assert.StartsWith("0,1,0,", PlayerPrefs.GetString("keyStarSave"));

        // a second run: stage 1's story, a hero's, leads to that hero; back to the first hero, stage
        // select shows stage 1 with its time star, stage 2 open, stage 3 refused, stage 5 locked
        Restart(300);
        Assert.Equal(6, new PublicData().attrJinBi);
        Step("click:Btn_New_2", 60);
        Assert.Contains("God/UI/StoryRoot/TextOffset/Text: " + Text.arrStory[1, 0], Program.Screen());
        Step("click:Btn_Quit");
        Assert.Contains(Program.Screen(), s => s.StartsWith("God/UI/UI_Button_Group/OtherParent/SelectRoleUiRoot/LeftText/Label: 光辉神"));
        Step("drag:SelectRoleUiRoot=right");
        Step("click:Btn_New_2", 200);
        Assert.Contains("God/UI/SelectStageRoot/StarNum: 1", Program.Screen());
        SelectStageNode[] arrNode = UnityEngine.Object.FindObjectsOfType<SelectStageNode>();
        SelectStageNode node1 = Array.Find(arrNode, n => n.name == "StageNode1");
        Assert.False(node1.listStar[0].activeSelf);
        Assert.True(node1.listStar[1].activeSelf);
        Assert.True(Array.Find(arrNode, n => n.name == "StageNode2").objStarsParent.activeSelf);
        Assert.True(Array.Find(arrNode, n => n.name == "StageNode5").spriteLock.gameObject.activeSelf);
        Step("click:StageNode3");
        Assert.Contains("God/MessageBox/Label: 解锁本关卡需完成上一关卡", Program.Screen());
        Assert.Null(GameObject.Find("GameStartPauseUiRoot"));
    }

    [Fact]
    public void AnotherHerosSkillWaveBreaksTheObstacleForCoinsAndTheRunGoesOn()
    {
        // a save that owns 天神 and plays him, with a skill item
        PlayerPrefs.SetString(SelectRoleUiRoot.strKey[(int)RoleData.RoleType.TianShen], SelectRoleUiRoot.strBuy);
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyUseHero.ToString(), (int)RoleData.RoleType.TianShen);
        StartAfterTeach();
        GodBLL.publicData.ChangeItemNum(Enum_ItemID.Skill, 1);
        EnterStage(1);
        Until(() => Z > 58);
        Assert.Equal(6, GodBLL.publicData.attrJinBi);
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<ItemNode>(), n => n.name == "ZhangAi");
        Step("click:Skill_rb", 1);
        Until(() => UnityEngine.Object.FindObjectOfType<ZhenKongBo>());
        // the show ends and the run goes on; the wave breaks the obstacle, whose coins fly to the hero
        Until(() => GodBLL.gameState == Enum_GameState.Game_Running);
        Until(() => !Array.Exists(UnityEngine.Object.FindObjectsOfType<ItemNode>(), n => n.name == "ZhangAi"));
        Until(() => GodBLL.publicData.attrJinBi > 6);
        // through where the obstacle stood to the won result
        Until(() => PlayerPrefs.GetInt("keyStageMax") == 2);
    }

    [Fact]
    public void StageTwoMeetsTheRoadItemsAndItsWinOpensStageThree()
    {
        // a save that has won stage 1
        PlayerPrefs.SetInt("keyStageMax", 2);
        StartAfterTeach();
        EnterStage(2);
        PlayerManager player = PlayerManager.ins;
        // the middle lane: an energy bean and an anger bean, then the shield, the speed-up and double energy
        Until(() => Z > 22);
        Assert.Equal(1, player.playerCount.GetItemNum(Enum_ItemID.Energy));
        Assert.Equal(1, player.playerCount.GetItemNum(Enum_ItemID.Anger));
        Until(() => Z > 52);
        Assert.True(player.playerBuff.bImmunity);
        Assert.True(player.playerBuff.bSpeedUp);
        Assert.True(player.playerBuff.bDoubleEnergy);
        // the rage item: the hero grows, breaks the obstacle, and shrinks again
        Until(() => player.transform.localScale.x > 2);
        Until(() => !player.playerBuff.bLarger);
        Assert.Equal(1, player.transform.localScale.x);
        Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<ItemNode>(), n => n.name == "ZhangAi");
        // the win saves the star of a clear that lost at most one life, and opens stage 3
        Until(() => PlayerPrefs.GetInt("keyStageMax") == 3);
        Assert.StartsWith("0,0,0,0,1,0,", PlayerPrefs.GetString("keyStarSave"));
    }

    [Fact]
    public void StageTwosEnemiesJumpOutAndTheAttackKillsThemForCoins()
    {
        PlayerPrefs.SetInt("keyStageMax", 2);
        StartAfterTeach();
        EnterStage(2);
        Until(() => Z > 150);
        // the first of the row, 刀兵, jumps out ahead of the armoured hero, whose attack kills it
        EnemyAction enemy = Array.Find(UnityEngine.Object.FindObjectsOfType<EnemyAction>(), e => e.transform.position.z == 200);
        Assert.False(enemy.transform.Find("Model").gameObject.activeSelf);
        Until(() => enemy.bAlreadyJumpOut);
        Assert.True(enemy.transform.Find("Model").gameObject.activeSelf);
        Assert.InRange(Z, 165, 175);
        int iCoin = GodBLL.publicData.attrJinBi;
        Until(() => enemy.bDead);
        Assert.Equal(1, PlayerManager.ins.playerCount.GetKillEnemyNum(Enum_EnemyType.Human1));
        Assert.False(PlayerManager.ins.dead);
        // its coins fly to the hero
        Until(() => GodBLL.publicData.attrJinBi > iCoin);
        Until(() => PlayerPrefs.GetInt("keyStageMax") == 3);
    }
}
