/*
 * Shows one shop entry and buys it. Start fetches the entry's display data from
 * ProductionsMoneyMgr by the product ID set in the preset and fills the sprites and labels. A
 * click sends the purchase down either the RMB path or the in-game currency path.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 商店里的一个商品条目
/// </summary>
public class IosBuyItem : MonoBehaviour
{
    /// <summary>
    /// 条目显示的数据, ProductionsMoneyMgr 按商品ID填好
    /// </summary>
    public struct itemData
    {
        public bool showKey1;           //true: 勾玉商品, false: 金币商品
        public string str_productId;
        public string str_iconItem;
        public string str_txtDesc;
        public string str_txtRmb;
        public string str_iconMoney;
        public string str_txtMoney;
    }

    public AndroidManager.Enum_PayID enumProductId;     //商品ID, 预设里填
    public UISprite spriteItem;
    public UILabel labelDesc;
    public UILabel labelRmb;
    public UISprite spriteMoney;
    public UILabel labelMoney;

    itemData data;

    void Start()
    {
        // data is filled only here; OnClick and CallBack_Buy reuse its str_productId.
        data = ProductionsMoneyMgr.singleton().getShopInfo(enumProductId);
        spriteItem.spriteName = data.str_iconItem;
        labelDesc.text = data.str_txtDesc;
        labelRmb.text = data.str_txtRmb;
        spriteMoney.spriteName = data.str_iconMoney;
        labelMoney.text = data.str_txtMoney;
    }

    //点击购买: 人民币商品走 PayRMB, 其余由 ProductionsMoneyMgr 扣勾玉, 成功后加上奖励
    void OnClick()
    {
        ProductionsMoneyMgr mgr = ProductionsMoneyMgr.singleton();
        if (mgr.getProductMoneyData(data.str_productId)._type == ProductionsMoneyMgr.moneyType.RMB)
        {
            mgr.PayRMB(data.str_productId);
        }
        else
        {
            // This path reports back through CallBack_Buy, while the RMB path above is given no
            // callback here.
            mgr.Pay(data.str_productId, string.Empty, CallBack_Buy, null);
        }
    }

    void CallBack_Buy(List<object> list, Enum_PayResult result)
    {
        if (result == Enum_PayResult.Success)
        {
            // The reward is granted only on Success; any other result leaves the player's money
            // unchanged by this entry.
            ProductionsMoneyMgr.singleton().addMoney(data.str_productId);
        }
    }
}
