using UnityEngine;
using dradevan.Item;
using Xunit;

// The run's item buttons on the right of the HUD, tapped in stage 1 as the start taps them.
public class ItemButtonTests : StageEnv
{
    [Fact]
    public void HpAndEnergyItemsHelpTheRunAndNoItemLeftOpensTheGiftOffer()
    {
        StartAfterTeach();
        GodBLL.publicData.ChangeItemNum(Enum_ItemID.HPItem, 1);
        GodBLL.publicData.ChangeItemNum(Enum_ItemID.EnergyItem, 1);
        EnterStage(1);
        int iHeart = PlayerManager.ins.iHeart;
        Step("click:Right/Hp");
        Assert.Equal(iHeart + 1, PlayerManager.ins.iHeart);
        Assert.Equal(0, GodBLL.publicData.GetItemNum(Enum_ItemID.HPItem));

        // the armour's energy drains as the hero runs; the item fills the bar again
        Until(() => GameMainBLL.ins.fTargetEnergyValue < 1);
        Step("click:Right/NengLiang", 0);
        Assert.Equal(1, GameMainBLL.ins.fTargetEnergyValue);
        Assert.Equal(0, GodBLL.publicData.GetItemNum(Enum_ItemID.EnergyItem));

        // none left: the run pauses and the in-run gift offer opens
        Step("click:Right/Hp");
        Assert.Equal(iHeart + 1, PlayerManager.ins.iHeart);
        Assert.True(GodBLL.isPause);
        Assert.NotNull(GameObject.Find("DaoJuUiRoot_new_2"));
    }
}
