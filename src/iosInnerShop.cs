using UnityEngine;

/// <summary>
/// IosInnerShop 界面 (游戏内的勾玉商店弹窗) 的根脚本. 商品条目 (IosBuyItem) 由预设摆好, 买东西走 ProductionsMoneyMgr.
/// </summary>
public class iosInnerShop : MonoBehaviour
{
    public void ClickClose()
    {
        Destroy(gameObject);
    }

    //关闭时恢复打开前隐藏的界面(ProductionsMoneyMgr.PushProcess)
    void OnDestroy()
    {
        ProductionsMoneyMgr.singleton().PopProcess();
    }
}
