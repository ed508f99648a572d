using UnityEngine;
using dradevan.Tools;
using Xunit;

public class TeachStoryTests : StageEnv
{
    [Fact]
    public void FirstPlayTeachesEachSwipeAndIsNotShownAgain()
    {
        Program.BuildScene();
        EngineLoop.RunFrames(300);
        Step("click:Btn_New_2");
        string[,] arrSwipe = { { "left", "MoveLeft" }, { "right", "MoveRight" }, { "up", "Jump" }, { "down", "Slide" } };
        for (int i = 0; i < 4; i++)
        {
            Until(() => GameObject.Find("Teach_" + arrSwipe[i, 1]));
            Assert.True(PlayerManager.ins.waitForInput);
            if (i == 0)
            {
                // a swipe it didn't ask for changes nothing
                Step("swipe:right", 5);
                Assert.True(PlayerManager.ins.waitForInput);
                Assert.Equal(Enum_PlayerCurrentRoad.Middle, PlayerManager.ins.playerCurrentRoad);
            }
            Step("swipe:" + arrSwipe[i, 0], 5);
            Assert.False(PlayerManager.ins.waitForInput);
            Assert.Null(GameObject.Find("Teach_" + arrSwipe[i, 1]));
        }
        Assert.Equal(Enum_PlayerCurrentRoad.Middle, PlayerManager.ins.playerCurrentRoad);
        Until(() => GameObject.Find("GameAccountUiRoot"));
        Assert.Equal(1, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyFinishTeach.ToString()));

        // the next start goes to stage select, where the menus' tutorial points at stage 1 once
        EngineLoop.Reset();
        TimeCounter.Clear();
        ReloadPrefs();
        Program.BuildScene();
        EngineLoop.RunFrames(300);
        Assert.False(ConstValue.isTeachModel);
        Step("click:Btn_New_2");
        Until(() => TeachBLL.ins);
        Step("click:StageNode1");
        Step("click:Btn_Start");
        Until(() => PlayerManager.ins && Z > 1);
        Assert.Null(TeachBLL.ins);
        Assert.Null(PlayerManager.ins.GetComponent<TeachInput>());
    }

    [Fact]
    public void StoryTypesItsTextThenGoesToStageSelect()
    {
        PlayerPrefs.SetInt(Enum_PlayerPrefsKey.KeyStoryIndex.ToString(), 0);
        Text.arrStory[0, 0] = "天下大乱";
        try
        {
            StartAfterTeach();
            Step("click:Btn_New_2", 35);
            Assert.Contains("God/UI/StoryRoot/TextOffset/Text: 天", Program.Screen());
            EngineLoop.RunFrames(60);
            Assert.Contains("God/UI/StoryRoot/TextOffset/Text: 天下大", Program.Screen());
            Assert.Null(GameObject.Find("Btn_Quit"));
            EngineLoop.RunFrames(30);
            Assert.Contains("God/UI/StoryRoot/TextOffset/Text: 天下大乱", Program.Screen());
            Step("click:Btn_Quit");
            Assert.NotNull(GameObject.Find("SelectStageRoot"));
            Assert.False(StoryBLL.IsShowStory());
        }
        finally
        {
            Text.arrStory[0, 0] = "";
        }
    }
}
