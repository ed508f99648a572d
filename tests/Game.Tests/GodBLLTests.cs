using UnityEngine;
using dradevan.Tools;
using Xunit;

public class GodBLLTests : TestEnv
{
    [Fact]
    public void FirstStartSetsUpTheSavedGameAndTheMainMenu()
    {
        GodBLL god = Program.BuildScene();
        GodBLL.publicData.attrJinBi = 1234;
        EngineLoop.RunFrames(60);

        Assert.Same(god, GodBLL.ins);
        Assert.True(ConstValue.isTeachModel);
        Assert.Equal(ConstValue.version, PlayerPrefs.GetFloat(Enum_PlayerPrefsKey.KeyVersion.ToString()));
        Assert.Equal(19, ConstValue.arrStageState.Length);
        // Start loads the main menu and its button group from Resources/; the coins run up to the saved value.
        Assert.True(MainMenuBLL.ins);
        Assert.Contains("God/UI/UI_Button_Group/Anchor_RT/Anchor-RT 2/JinBi/NumRunning: 1234", Program.Screen());
    }
}
