using UnityEngine;
using dradevan.Tools;
using Xunit;

public class GodBLLTests : TestEnv
{
    [Fact]
    public void FirstStartSetsUpTheSavedGame()
    {
        GodBLL god = Program.BuildScene();
        EngineLoop.RunFrames(3);

        Assert.Same(god, GodBLL.ins);
        Assert.NotNull(GodBLL.publicData);
        Assert.True(ConstValue.isTeachModel);
        Assert.Equal(ConstValue.version, PlayerPrefs.GetFloat(Enum_PlayerPrefsKey.KeyVersion.ToString()));
        Assert.Equal(19, ConstValue.arrStageState.Length);
        // Start goes on to load the main menu prefab, which isn't here: the loop logs it and runs on.
        Assert.Equal(3, Time.frameCount);
    }
}
