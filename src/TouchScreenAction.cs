using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using dradevan.Tools;

/// <summary>
/// While ConstValue.isScreenTouch is set, places the touch prefab at the world point under the
/// mouse on each press. On High quality or above it also places one each time the held pointer
/// moves 40 pixels from the last placed point. ShowPoint throttles this with isOpen, which blocks
/// further prefabs for 0.03 seconds after each one.
/// </summary>
public class TouchScreenAction : MonoBehaviour {

    public Transform transPrant;
    public Camera cameraMain;
    Vector2 posNow;
    private bool isOpen = true;//是否开启屏幕特效
    void Start()
    {
    }

    void OnPress(bool isPress)
    {
    }

    private float fMoveDistance = 40f;//屏幕拖动超过这个距离才触发屏幕拖动效果

    void Update()
    {
        if (ConstValue.isScreenTouch)
        {
            if (Input.GetMouseButtonDown(0))//在屏幕上画线的时候如果点了一下鼠标那么还要显示一个图片
            {
                posNow = Input.mousePosition;
                ShowPoint(posNow);

                if (ConstValue.isEndless)
                {
                    AccountRoot_Endless.ins.ShowALL();
                }
            }

            if (Input.GetMouseButton(0))
            {
                Vector2 posTemp = Input.mousePosition;

                // Example: press at (100, 100) and drag to (130, 130); the distance of about 42.4
                // reaches 40 and triggers OnDrag.
                if (Vector2.Distance(posNow, posTemp) >= fMoveDistance)
                {
                    OnDrag(posTemp);
                }
            }
        }
    }

    void ShowPoint(Vector2 point)
    {
        if (!isOpen)
            return;//如果开启就执行  和God.cs 里的那个isHook 一样 因为获取不到其他脚本也就无法获取另一个事件 
        Transform obj = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "touch");
        obj.localScale = Vector3.one;
        Vector3 screenPosition = cameraMain.ScreenToWorldPoint(point);
        obj.position = screenPosition;
        obj.gameObject.SetActive(true);
        isOpen = false;
        StartCoroutine(OpenShow());//为了防止看不见路线 和鬼影。有一块是停顿所有也有一块是按住
    }

    IEnumerator OpenShow()
    {
        yield return new WaitForSeconds(0.03f);
        isOpen = true;
    }


    /// <summary>
    /// Its signature matches TimeData.TimeOut, so it can serve as a TimeCounter callback that
    /// reopens placement.
    /// </summary>
    void Open(List<object> list)
    {
        isOpen = true;
    }

    void OnDrag(Vector2 current)
    {
        if (GodBLL.quality >= Enum_Quality.High)
        {
            // Below High quality the anchor does not move, so the drag test keeps measuring from
            // the press point.
            posNow = current;
            ShowPoint(posNow);
        }
    }
}
