using UnityEngine;
using dradevan.Item;
using Xunit;

// The special scene (幻境): a stage's item takes the hero into a scene of its own and back.
public class HuanJingTests : StageEnv
{
    [Fact]
    public void TheItemTakesTheHeroThroughTheSceneAndBackToWhereHeLeftTheStage()
    {
        // a save that has won stage 2: stage 3 holds the item on the middle lane
        PlayerPrefs.SetInt("keyStageMax", 3);
        StartAfterTeach();
        EnterStage(3);

        // the hero eats it: the stage's road is hidden and the scene's road runs, with the magnet
        Vector3 vLeft = Vector3.zero;
        Until(() => { if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing) return true; vLeft = PlayerManager.ins.transform.position; return false; });
        Assert.False(GameMainBLL.ins.objBaseViewParent.activeSelf);
        Assert.True(Z < 1);
        Assert.NotNull(PlayerManager.ins.transform.Find("HuanjingCiTie"));
        // the waves that he fires break the eye ahead of him, and he runs on where it stood
        Until(() => PlayerManager.ins.playerCount.GetKillEnemyNum(Enum_EnemyType.HJ_Eye) == 1);
        Until(() => Z > 32);
        Assert.Equal(Enum_ViewModel.HuanJing, GameMainBLL.viewModel);
        Step("swipe:right", 20);
        Assert.Equal(Enum_PlayerCurrentRoad.Right, PlayerManager.ins.playerCurrentRoad);
        Assert.Equal(2.55f, PlayerManager.ins.transform.position.x, 2);

        // at the scene's end he is back on the stage's road, in the lane and at the place he left
        float fLastZ = 0;
        Until(() => { if (GameMainBLL.viewModel == Enum_ViewModel.HuanJing) fLastZ = Z; return GameMainBLL.viewModel == Enum_ViewModel.Base; });
        Assert.True(fLastZ > 70);
        Assert.True(GameMainBLL.ins.objBaseViewParent.activeSelf);
        Assert.Equal(Enum_PlayerCurrentRoad.Middle, PlayerManager.ins.playerCurrentRoad);
        Assert.Equal(vLeft.x, PlayerManager.ins.transform.position.x, 2);
        Assert.InRange(Z - vLeft.z, 0f, 1f);
        // on to the finish
        Until(() => PlayerPrefs.GetInt("keyStageMax") == 4);
    }
}
