using System.IO;
using UnityEngine;
using Xunit;

public class PublicDataTests : TestEnv
{
    [Fact]
    public void CoinsSurviveSaveAndReload()
    {
        PublicData data = new PublicData();
        data.attrJinBi = 1234;
        data.attrGouYu = 56;

        ReloadPrefs();
        PublicData reloaded = new PublicData();

        Assert.Equal(1234, reloaded.attrJinBi);
        Assert.Equal(56, reloaded.attrGouYu);
        // The file holds the encoded value, not the plain one.
        Assert.NotEqual(1234, PlayerPrefs.GetInt(Enum_PlayerPrefsKey.KeyMoneyNum.ToString()));
    }

    [Fact]
    public void CutWithTooFewCoinsChangesNothing()
    {
        PublicData data = new PublicData();
        data.attrJinBi = 10;

        Assert.False(data.JinBi_Cut(11));
        Assert.Equal(10, data.attrJinBi);
    }
}
