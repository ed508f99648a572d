/*
 * Changes coins, jade and an item count, restarts, and checks that the values come back while the
 * prefs hold them only in encoded form.
 */
using dradevan.Item;
using UnityEngine;
using Xunit;

public class PublicDataTests : TestEnv
{
    [Fact]
    public void CountersAreKeptEncodedAndSurviveARestart()
    {
        Program.BuildScene();
        EngineLoop.RunFrames(3);
        GodBLL.publicData.JinBi_Add(1234);
        GodBLL.publicData.attrGouYu = 56;
        GodBLL.publicData.ChangeItemNum(Enum_ItemID.CiTie, 2);

        // Restart rebuilds the scene, so the values are read back from the saved prefs.
        Restart();

        Assert.Equal(56, GodBLL.publicData.attrGouYu);
        Assert.Equal(2, GodBLL.publicData.GetItemNum(Enum_ItemID.CiTie));
        Assert.Contains("God/UI/UI_Button_Group/Anchor_RT/Anchor-RT 2/JinBi/NumRunning: 1234", Program.Screen());
        // The file holds the encoded values, not the plain ones.
        Assert.NotEqual(1234, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyMoneyNum.ToString()));
        Assert.NotEqual(56, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyGouYuNum.ToString()));
        // The item string must not hold the count 2 in plain form between separators.
        Assert.DoesNotContain("|2|", PlayerPrefs.GetString(Enum_PlayerPrefsKey.KeyItemNum.ToString()));
    }
}
