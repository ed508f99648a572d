using UnityEngine;

/// <summary>
/// IosInnerShop 界面 (游戏内的勾玉商店弹窗) 的根脚本. 界面的按钮和商品条目 (IosBuyItem) 由预设摆好;
/// 付款不在这里: 买东西走 ProductionsMoneyMgr / AndroidManager.Pay, 它们在没有支付 SDK 时回答未付款.
/// </summary>
public class iosInnerShop : MonoBehaviour
{
}
