/*
 * Tests the hero shop and the equipment screen. Each test builds the scene, sets a coin amount,
 * and drives the menus with steps. It then checks the coins left, the levels reached, and the
 * message shown when coins run short. The first test also restarts and checks that the purchase
 * and the level-up are still there.
 */
using UnityEngine;
using Xunit;

public class HeroShopTests : TestEnv
{
    [Fact]
    public void HeroBuyUpgradeAndRefusalSurviveRestart()
    {
        Program.BuildScene();
        GodBLL.publicData.attrJinBi = 6300;
        EngineLoop.RunFrames(60);
        for (int i = 0; i < 5; i++) Steps("drag:SelectRoleUiRoot=left");
        Steps("click:Buy", "click:ButtonRight", "click:LevelUp", "click:ButtonRight", "60", "click:LevelUp");
        Assert.Contains("God/MessageBox/Label: 您的金币不足，斗士升级需要500金币，立即一键满级吧！", Program.Screen());

        Restart();
        Assert.Equal(100, GodBLL.publicData.attrJinBi);
        Assert.True(GodBLL.ins.IsUnlockRole(RoleData.RoleType.HuoYanShen_G));
        Assert.Equal(2, GodBLL.roleData[5].level);
    }

    [Fact]
    public void EquipmentUpgradeAndRefusalWhenShort()
    {
        Program.BuildScene();
        GodBLL.publicData.attrJinBi = 1400;
        EngineLoop.RunFrames(60);
        // the hero to level 3 (300 + 800), then the sword: 200, and 800 for the next level
        Steps("click:Btn_New_3", "click:Btn_LevelUp", "click:ButtonRight", "click:Btn_LevelUp", "click:ButtonRight",
            "click:weapon Icon", "click:Btn_Up", "click:weapon Icon", "click:Btn_Up");
        Assert.Contains("God/MessageBox/Label: 你的金币不足,是否直接升到满级", Program.Screen());
        // 1400 less 300, 800 and 200 leaves 100. That is short of the 800 the next sword level
        // costs, so the message shows and no more coins are spent.
        Assert.Equal(100, GodBLL.publicData.attrJinBi);
        Assert.Equal(3, GodBLL.roleData[0].level);
        Assert.Equal(2, GodBLL.roleData[0].levelWeapon);
    }
}
