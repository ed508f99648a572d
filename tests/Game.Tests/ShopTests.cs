using System;
using System.IO;
using UnityEngine;
using dradevan.Item;
using dradevan.Tools;
using Xunit;

public class ShopTests : TestEnv
{
    const string strLine = "God/UI/UI_Button_Group/OtherParent/DaoJuUiRoot_new_2/Panel/Lines/daoju_0/";

    [Fact]
    public void ItemShopLevelsAnItemForCoinsAndBillingRefusesTheGiftPack()
    {
        Program.BuildScene();
        GodBLL.publicData.attrJinBi = 1000;
        EngineLoop.RunFrames(60);

        // the item shop opens with the gift pack pushed beside it (水神 still locked: the 元旦 pack)
        Steps("click:Btn_New_0");
        Assert.Contains(strLine + "Cost: 消耗:300金币", Program.Screen());
        Steps("click:daoju_0/Key");
        Assert.Equal(700, GodBLL.publicData.attrJinBi);
        Assert.Equal("2", PlayerPrefs.GetString(ConstValue.keyLV + (int)Enum_ItemID.CiTie));
        Assert.Contains(strLine + "Name: 磁铁2/5级", Program.Screen());

        StringWriter log = new StringWriter();
        TextWriter outOld = Console.Out;
        Console.SetOut(log);
        try { Steps("click:DaoJuUiRoot_LiBao_22/Key/Button2"); }
        finally { Console.SetOut(outOld); }
        Assert.Contains("Pay 元旦礼包 -> Fail", log.ToString());
        Assert.Contains("购买失败", log.ToString());
        Assert.Equal(700, GodBLL.publicData.attrJinBi);
        Assert.Equal(0, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive));
        Assert.False(GodBLL.ins.IsUnlockRole(RoleData.RoleType.ShuiShen));

        // a paid answer (the test's own switch) grants the pack's contents and 水神
        AndroidManager.isTestAnswerPaid = true;
        Steps("click:DaoJuUiRoot_LiBao_22/Key/Button2");
        Assert.Equal(6, GodBLL.publicData.GetItemNum(Enum_ItemID.Revive));
        Assert.Equal(700 + 888, GodBLL.publicData.attrJinBi);
        Assert.True(GodBLL.ins.IsUnlockRole(RoleData.RoleType.ShuiShen));

        // at the last level the row shows no cost
        GodBLL.publicData.attrJinBi = 100000;
        Steps("click:daoju_0/Key", "click:daoju_0/Key", "click:daoju_0/Key");
        Assert.Contains(strLine + "Name: 磁铁5/5级", Program.Screen());
        Assert.DoesNotContain(Program.Screen(), s => s.StartsWith(strLine + "Cost"));
    }

    [Fact]
    public void JadeShopRowsShowTheProductsAndSpendJadeForCoins()
    {
        Program.BuildScene();
        GodBLL.publicData.attrGouYu = 10;
        EngineLoop.RunFrames(60);

        // the coin counter opens the shop on its coin tab and hides the menu until it closes
        Steps("click:Anchor-RT 2/JinBi");
        Assert.False(GameObject.Find("UI_Button_Group"));
        Assert.Contains("God/UI/IosShop_New/JB/jb_10/Desc: 送500金币", Program.Screen());
        Steps("click:jb_10");
        Steps("click:ButtonLeft");
        Assert.Equal(0, GodBLL.publicData.attrGouYu);
        Assert.Equal(10500, GodBLL.publicData.attrJinBi);
        // without jade a coin row turns to the jade tab
        Steps("click:jb_10");
        Assert.Contains("God/UI/IosShop_New/GY/gy_60/Rmb: ¥6", Program.Screen());
        Steps("click:Btn_Close");
        Assert.True(GameObject.Find("UI_Button_Group"));
    }
}
