using UnityEngine;
using dradevan.Tools;
using Xunit;

public class TeachStoryTests : StageEnv
{
    [Fact]
    public void FirstPlayTeachesEachSwipeThenItsStoryShowsOnce()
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

        // the next start: stage select opens the tutorial's story, a boss's, typed a character at a
        // time; then the menus' tutorial points at stage 1 once
        Restart(300);
        Assert.False(ConstValue.isTeachModel);
        Text.arrStory[0, 0] += "  "; // a text that ends with spaces is typed to its end too
        Step("click:Btn_New_2", 35);
        Assert.Contains("God/UI/StoryRoot/TextOffset/Text: " + Text.arrStory[0, 0].Substring(0, 1), Program.Screen());
        Assert.NotNull(GameObject.Find("Boss_ZhutianTongzi"));
        Until(() => GameObject.Find("Btn_Quit"));
        Assert.Contains("God/UI/StoryRoot/TextOffset/Text: " + Text.arrStory[0, 0], Program.Screen());
        Step("click:Btn_Quit");
        Assert.False(StoryBLL.IsShowStory());
        Until(() => TeachBLL.ins);
        Step("click:StageNode1");
        Step("click:Btn_Start");
        Until(() => PlayerManager.ins && Z > 1);
        Assert.Null(TeachBLL.ins);
        Assert.Null(PlayerManager.ins.GetComponent<TeachInput>());
    }
}
