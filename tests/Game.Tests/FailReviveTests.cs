using UnityEngine;
using dradevan.Item;
using Xunit;

public class FailReviveTests : StageEnv
{
    static bool Dead { get { return PlayerManager.ins.dead; } }

    [Fact]
    public void ObstacleEndsTheRunAndRevivesGoOn()
    {
        // the first fail: the revive dialog gives a revive item, spent on a revive as another hero
        StartAfterTeach();
        EnterStage(1);
        Until(() => GameObject.Find("ReviveBorder"));
        Assert.True(Dead);
        Step("click:ReviveBorder");
        Until(() => GameObject.Find("GameFailUiRoot"));
        Assert.Contains("God/UI/GameFailUiRoot/FuHuoNum: 1", Program.Screen());
        Step("click:Btn_SaveRan");
        Until(() => !Dead);
        Assert.NotEqual(RoleData.RoleType.HuoYanShen, GodBLL.roleTypeInGame);
        Assert.Equal(0, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive));
        Until(() => GameObject.Find("GameAccountUiRoot"));

        // another run without revive items: billing answers unpaid and the run stays over
        Restart(300);
        EnterStage(1);
        Until(() => GameObject.Find("GameFailUiRoot"));
        Assert.Contains("God/UI/GameFailUiRoot/FuHuoNum: 0", Program.Screen());
        Step("click:Btn_Save");
        Assert.True(Dead);
        Assert.NotNull(GameObject.Find("GameFailUiRoot"));
        // paid (only this test's own answer), the revive goes on in place
        AndroidManager.isTestAnswerPaid = true;
        Step("click:Btn_Save");
        Step("click:Btn_XX");
        Assert.False(Dead);
        float fZ = Z;
        EngineLoop.RunFrames(30);
        Assert.True(Z > fZ + 3);
    }
}
