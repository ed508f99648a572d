using System;
using UnityEngine;
using dradevan.Item;
using dradevan.Road;
using Xunit;

// Endless mode from stage select: its start screen, the random road, the boss, the result and the leaderboard.
public class EndlessTests : StageEnv
{
    // endless mode open (a saved game past its notice), stage select's endless button
    void OpenEndless()
    {
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyEndlessState.ToString(), 2);
        StartAfterTeach();
        Step("click:Btn_New_2", 200);
        Step("click:Btn_WuJin");
    }

    // the hero meets the boss's thrown obstacle, gives up, and the result counts up to its end
    static void DieAndGiveUp()
    {
        Until(() => GameObject.Find("GameFailUiRoot") || GameObject.Find("ReviveBorder"), 4000);
        if (GameObject.Find("ReviveBorder")) Step("click:ReviveBorder");
        Step("click:Btn_GiveUp");
        Step("click:Btn_X", 300);
    }

    [Fact]
    public void BossCastsASkillFromItsTablesAndIsBeaten()
    {
        OpenEndless();
        Step("click:Btn_Start");
        Until(() => BasicBoss.ins && BasicBoss.ins.bActive);
        BossAI ai = BasicBoss.ins.myAI;
        // the table's skill: posture Posture_1 throws an obstacle and plays skill_1, whose SkillEnd event ends it
        Until(() => ai.IsActive() && !ai.bIdle);
        Assert.Equal((int)Enum_ZhutianAnimatorState.skill_1, BasicBoss.ins.GetAnimatorState());
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<ItemNode>(), n => n.name == "ZhangAi" && n.isStartMove);
        Until(() => BasicBoss.ins.GetAnimatorState() == 0, 90);
        // the hero dodges the obstacle; the second skill walks the boss into the hero's lane and
        // up to the hero, whose attack hurts it
        Step("swipe:left");
        Until(() => BasicBoss.ins.fBossLife < BasicBoss.ins.fBossMaxLife);
        Assert.Equal((int)Enum_ZhutianAnimatorState.attacked, BasicBoss.ins.GetAnimatorState());
        Assert.Equal(Enum_PlayerCurrentRoad.Left, BasicBoss.ins.GetBossRoad());
        // the hero's skill wave beats it: the kill is counted and the next section begins
        Step("click:Skill_rb", 1);
        Until(() => RoadManager.ins.nextRoadLength == 500);
        Assert.Null(BasicBoss.ins);
        Assert.Single(GodBLL.curEndlessData.lstSectionKillBoss);
        Assert.Equal(1, PlayerManager.ins.playerCount.GetKillEnemyNum(Enum_EnemyType.Boss_ZhutianTongzi));
        Assert.False(PlayerManager.ins.dead);
    }

    static int Kills { get { return PlayerManager.ins.playerCount.GetTotalKillEnemyNum(); } }

    [Fact]
    public void EnemiesOnTheRoadMakeCombosAndAPooledEnemyComesBackAlive()
    {
        OpenEndless();
        Step("click:Btn_Start");
        // the first two groups' rows of twelve: the counter shows from the 4th kill, the 12th is a full combo
        LianJi_Effect lianji = GameMainBLL.ins.uiRootBLL.objLianJi.GetComponent<LianJi_Effect>();
        EnemyAction[] arrRow = UnityEngine.Object.FindObjectsOfType<EnemyAction>();
        Until(() => Kills >= 3);
        Assert.False(lianji.gameObject.activeSelf);
        Until(() => Kills >= 4);
        Assert.True(lianji.gameObject.activeSelf);
        Assert.Equal("shuzi_4", lianji.spriteNum_3[0].spriteName);
        Until(() => Kills >= 12);
        Assert.Equal(1, GodBLL.curEndlessData.iMaxCombat);
        Assert.NotNull(GameMainBLL.ins.uiRootBLL.obj_JiaBei_win.transform.Find("UI_jifenjiabei"));
        // past the boss, a group with enemies takes them back from the pool: hidden and alive until each jumps out
        Until(() => BasicBoss.ins && BasicBoss.ins.bActive);
        Assert.All(arrRow, e => Assert.False(e.gameObject.activeInHierarchy));
        // the boss beaten as above (its thrown obstacle dodged, the skill once it is hurt), back to the middle lane
        Until(() => BasicBoss.ins.GetAnimatorState() == (int)Enum_ZhutianAnimatorState.skill_1);
        Until(() => BasicBoss.ins.GetAnimatorState() == 0, 90);
        Step("swipe:left");
        Until(() => BasicBoss.ins.fBossLife < BasicBoss.ins.fBossMaxLife);
        Step("click:Skill_rb", 1);
        Until(() => RoadManager.ins.nextRoadLength == 500);
        Step("swipe:right");
        EnemyAction enemy = null;
        Until(() => (enemy = Array.Find(arrRow, e => e.gameObject.activeInHierarchy)) != null, 4000);
        Assert.False(enemy.bDead);
        Assert.False(enemy.transform.Find("Model").gameObject.activeSelf);
        Until(() => enemy.bAlreadyJumpOut);
        Until(() => enemy.bDead);
        // counted after the first section's 24 and the boss
        Assert.True(Kills > 25);
    }

    [Fact]
    public void RandomRoadRunsPastTheFirstGroupsAndTheResultIsSavedAndRanked()
    {
        OpenEndless();
        GodBLL.publicData.attrJinBi = 2000;
        // an item bought with money meets billing, unpaid; the start bonus drawn for coins goes on
        Step("click:daoju_1/Key");
        Assert.Contains("God/UI/SelectStageRoot/EndLess_GameStart/Lines/daoju_1/Num: 0", Program.Screen());
        Step("click:Btn_Draw", 150);
        Assert.Equal(0, GodBLL.publicData.attrJinBi);
        Assert.Contains(Program.Screen(), s => s.StartsWith("God/UI/SelectStageRoot/EndLess_GameStart/Text: 开局"));
        Step("click:Btn_Start");
        Until(() => PlayerManager.ins && Z > 250);
        // road keeps being laid ahead; the boss marker heads for the boss road 335 m on
        Assert.Contains(UnityEngine.Object.FindObjectsOfType<RoadNode>(), n => n.transform.position.z > Z + 200);
        Assert.Equal(335, RoadManager.ins.nextRoadLength);
        Assert.InRange(GameMainBLL.ins.uiRootBLL.spriteFill.fillAmount, 0.7f, 0.8f);
        Step("click:Btn_Pause");
        Assert.Contains(Program.Screen(), s => s.StartsWith("God/UI/GamePauseUiRoot_Endless/LiCheng: 25"));
        Step("click:Btn_Resume", 200);

        DieAndGiveUp();
        int iDis = GodBLL.HighMeter;
        Assert.InRange(iDis, 380, 400);
        Assert.Contains("God/UI/GameAccountUiRoot_Endless/Order4/Act/Row0/Score: " + iDis, Program.Screen());
        Until(() => GameObject.Find("InputNameRoot"));
        // two full combos of the first section's 24 kills (10 each) and 6 energy beans (5 each) double the sum
        Assert.Contains("God/UI/GameAccountUiRoot_Endless/Order4/Act/Row1/Score: 240", Program.Screen());
        Assert.Contains("God/UI/GameAccountUiRoot_Endless/Order4/Act/Row3/Score: 30", Program.Screen());
        Assert.Contains("God/UI/GameAccountUiRoot_Endless/Order6/BeiShu: 2", Program.Screen());
        Assert.Contains("God/UI/GameAccountUiRoot_Endless/Order8/JinBi: " + (iDis + 270) * 2 / 10, Program.Screen());
        Step("type:Input=Tester");
        Step("click:Btn_OK");
        Assert.Contains("God/UI/PaiHangUiRoot/Lines/Tester/Meter: [ffff00]" + iDis + "[-]米", Program.Screen());

        // a second start: the best distance and the name are kept, the result goes straight to the board
        Restart(300);
        Step("click:Btn_New_2", 200);
        Step("click:Btn_WuJin");
        Step("click:Btn_Start");
        DieAndGiveUp();
        Until(() => GameObject.Find("PaiHangUiRoot"));
        Assert.Null(GameObject.Find("InputNameRoot"));
        Assert.Contains(Program.Screen(), s => s.StartsWith("God/UI/PaiHangUiRoot/Lines/Tester/Name"));
    }
}
