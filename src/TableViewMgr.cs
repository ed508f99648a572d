/*
 * Shows the tab in showTableIdx when it starts, and each tab click records the choice and turns on
 * only that page.
 */
using UnityEngine;

/// <summary>
/// 商店的分页(勾玉/金币): 同时只显示一页
/// </summary>
public class TableViewMgr : MonoBehaviour
{
    public enum Enum_TableIdx
    {
        idx_GY,     //勾玉
        idx_JB,     //金币
    }

    /// <summary>
    /// Being static, the last tab chosen survives closing the shop and is shown the next time it
    /// opens.
    /// </summary>
    public static Enum_TableIdx showTableIdx = Enum_TableIdx.idx_GY;   //商店打开时显示的页
    public GameObject[] arrTable;   //各页, 按 Enum_TableIdx 排

    void Start()
    {
        clickBtn(showTableIdx);
    }

    //分页按钮
    public void ClickGY()
    {
        clickBtn(Enum_TableIdx.idx_GY);
    }

    public void ClickJB()
    {
        clickBtn(Enum_TableIdx.idx_JB);
    }

    public void clickBtn(Enum_TableIdx idx)
    {
        showTableIdx = idx;
        for (int i = 0; arrTable != null && i < arrTable.Length; i++)
        {
            if (arrTable[i] != null)
            {
                arrTable[i].SetActive(i == (int)idx);
            }
        }
    }
}
