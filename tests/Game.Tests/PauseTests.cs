/*
 * Opens stage 1's start panel from stage select, starts the run, pauses it and checks that the
 * hero stays still with time stopped, then resumes through a countdown.
 */
using UnityEngine;
using Xunit;

public class PauseTests : StageEnv
{
    [Fact]
    public void StartPanelShowsTheStarsAndPauseHoldsTheRunUntilResumed()
    {
        StartAfterTeach();
        Step("click:Btn_New_2", 200);
        Step("click:StageNode1");
        Assert.Contains("God/UI/GameStartPauseUiRoot/Stars/Star1/Info/Left: 通关时间", Program.Screen());
        // The start panel alone creates no hero.
        Assert.Null(PlayerManager.ins);
        Step("click:Btn_Start");
        Until(() => PlayerManager.ins && Z > 5);

        Step("click:Btn_Pause");
        float fZ = Z;
        EngineLoop.RunFrames(60);
        // Sixty frames change nothing while paused.
        Assert.Equal(fZ, Z);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("God/UI/GamePauseUiRoot/Stars/Star1/Name: 通关时间", Program.Screen());

        // One frame after Resume the countdown shows 3 and the pause panel is gone.
        Step("click:Btn_Resume", 1);
        Assert.Contains("God/GameMainRoot/UI Root/Pause/LabelPause: 3", Program.Screen());
        Assert.Null(GameObject.Find("GamePauseUiRoot"));
        Until(() => Z > fZ + 5);
        Assert.Equal(1f, Time.timeScale);
    }
}
