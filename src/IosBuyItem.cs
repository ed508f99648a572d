using UnityEngine;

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
}
