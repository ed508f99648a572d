/*
 * Awake registers the shop as ins and finds its tab view if none is set; closing destroys the
 * object, and OnDestroy clears ins only if it still points here.
 */
using UnityEngine;

/// <summary>
/// 商店界面(IosShop_New)的脚本, 打开期间 ins 指向它
/// </summary>
public class ShopMgr : MonoBehaviour
{
    public static ShopMgr ins = null;
    public TableViewMgr tableViewMgr;

    void Awake()
    {
        ins = this;
        if (tableViewMgr == null)
        {
            tableViewMgr = GetComponentInChildren<TableViewMgr>();
        }
    }

    public void ClickClose()
    {
        Destroy(gameObject);
    }

    //关闭商店时恢复打开前隐藏的界面(ProductionsMoneyMgr.PushProcess)
    void OnDestroy()
    {
        if (ins == this)
        {
            ins = null;
        }
        ProductionsMoneyMgr.singleton().PopProcess();
    }
}
