/*
 * Pooled pop-up dialog. ShowMessageBox pulls the "MessageBox" prefab from the God pool, lays out
 * the buttons for the requested type, sets the text and callbacks, and lights the markers chosen
 * by the static xianShi_type. SetMessageBox may then relabel and re-skin the buttons of the box
 * that was returned. Any button click runs whichever stored callbacks are set, then DestroySelf
 * clears the callbacks, parameters and markers, returns the object to the pool and lowers the
 * static isShow flag.
 */
using UnityEngine;
using System.Collections.Generic;
using dradevan;
using dradevan.Tools;

/// <summary>
/// 该类用于实现弹出框
/// 建议：该弹出框始终摆放在一个固定的视角下 且只有该弹出框在显示的时候才会在该视角下渲染 以节省渲染资源
/// </summary>
public class MessageBox : MonoBehaviour {
    /// <summary>
    /// Raised by each ShowMessageBox call that finds the component and lowered by DestroySelf. It
    /// is one flag shared by all boxes.
    /// </summary>
    public static bool isShow = false;
    /// <summary>
    /// 按钮点击触发事件
    /// </summary>
    /// <param name="listParam">携带的参数</param>
    public delegate void ButtonYesEvent(List<object> listParam);
    /// <summary>
    /// Two callback styles exist. The List-taking pair gets the parameter lists stored at show
    /// time, and the parameterless pair gets nothing. Each ShowMessageBox overload fills only its
    /// own pair.
    /// </summary>
    public delegate void ButtonNoEvent(List<object> listParam);
    public delegate void ButtonYesEvent1();
    public delegate void ButtonNoEvent1();

    /// <summary>
    /// 弹出框类型
    /// </summary>
    public enum Enum_Type {
        ButtonOK = 0,		// 这个界面上只有确定按钮
        ButtonYesNo = 1,		// 这个界面上只有确定取消按钮
        ButtonOK_Close = 2,		// 这个界面上有关闭按钮和确定按钮
        ButtonYesNo_Close = 3,		// 这个界面上有关闭按钮和确定取消按钮
    }

    /// <summary>
    /// 按钮闪烁类型
    /// </summary>
    public enum Enum_ButtonFlash {
        None = 0,		// 两个按钮都不闪烁
        ButtonLeft = 1,		// 左边按钮闪烁
        ButtonRight = 2,		// 右边按钮闪烁
        Both = 3,		// 两个按钮都闪烁(都有动画)
    }

    // 显示陷阱标志
    public enum Enum_XianShi_Type {
        ButtonNone = 0,		// 都不显示
        ButtonLeft = 1,		// 显示左
        ButtonRight = 2,		// 显示右
        ButtonMiddle = 3,		// 显示中
        ButtonLeftRight = 4,		// 显示左右
    }
    /// <summary>
    /// Static, and read only when a box is shown, so set it before calling ShowMessageBox.
    /// DestroySelf resets it to ButtonNone, so each choice applies to one box.
    /// </summary>
    public static Enum_XianShi_Type xianShi_type;

    // 1.确定/取消 按钮
    public GameObject objButtonYesNo;
    // 2.确定 按钮
    public GameObject objButtonOK;
    // 3.关闭按钮
    public GameObject objButtonClose;
    // 4.文字显示区域
    public UILabel labelInfo;

    // 确定/取消 按钮 - 左边按钮
    public UISprite spriteButtonLeft;
    // 确定/取消 按钮 - 右边按钮
    public UISprite spriteButtonRight;
    // 确定 按钮 - 中间按钮
    public UISprite spriteButtonMiddle;
    // 关闭按钮
    public UISprite spriteButtonClose;

    // 确定/取消 按钮 - 左边按钮
    public UILabel labelButtonLeft;
    // 确定/取消 按钮 - 右边按钮
    public UILabel labelButtonRight;
    // 确定 按钮 - 中间按钮
    public UILabel labelButtonMiddle;

    /// <summary>
    /// Each controller's currSpriteName and nextSpriteName are set together with the matching
    /// sprite's spriteName by both Init and SetMessageBox.
    /// </summary>
    public ButtonController conLeft;
    public ButtonController conRight;
    public ButtonController conMiddle;
    public ButtonController conClose;

    /// <summary>
    /// These tween scales are reset to one whenever the buttons are set up.
    /// </summary>
    public TweenScale tweenLeft;
    public TweenScale tweenRight;
    public TweenScale tweenMiddle;

    public GameObject objXianShi_1;
    public GameObject objXianShi_2;
    public GameObject objXianShi_3;

    /// <summary>
    /// Stored by Init. SetMessageBox reads it to decide which buttons to relabel, so SetMessageBox
    /// works only after ShowMessageBox.
    /// </summary>
    Enum_Type type;

    // 传递参数
    List<object> listYesParam;
    List<object> listNoParam;

    /// <summary>
    /// 按钮确定触发事件
    /// </summary>
    public ButtonYesEvent OnButtonYesEvent;
    public ButtonNoEvent OnButtonNoEvent;
    public ButtonYesEvent1 OnButtonYesEvent1;
    public ButtonNoEvent1 OnButtonNoEvent1;

    // Use this for initialization
    void Start() {

    }

    /// <summary>
    /// 销毁当前弹出框
    /// </summary>
    void DestroySelf() {
        // Handlers and parameters are cleared before the object goes back to the pool, so a later
        // box built from the same object does not fire this box's callbacks.
        OnButtonYesEvent	= null;
		OnButtonNoEvent		= null;
		OnButtonYesEvent1	= null;
		OnButtonNoEvent1	= null;

        listNoParam = null;
        listYesParam = null;

        objXianShi_1.SetActive(false);
        objXianShi_2.SetActive(false);
        objXianShi_3.SetActive(false);
        xianShi_type = Enum_XianShi_Type.ButtonNone;

        // Returned through ObjectManager under the God pool name, the same name ShowMessageBox
        // loads from.
        ObjectManager.Destroy(Enum_PoolName.God.ToString(), transform, 0);
        isShow = false;
    }

    /// <summary>
    /// 点击了左边的按钮 
    /// 其实是 确定 按钮
    /// </summary>
    public void ClickButtonYes() {
        // Both callback styles are checked, so the box fires whichever pair its overload stored.
        // The box closes after the click even when no callback is set.
        if (OnButtonYesEvent != null) {
            OnButtonYesEvent(listYesParam);
        }
        if (OnButtonYesEvent1 != null) {
            OnButtonYesEvent1();
        }
        DestroySelf();
    }

    /// <summary>
    /// 点击了 取消 按钮 
    /// </summary>
    public void ClickButtonNo() {
        // The no callbacks receive listNoParam, not the yes list.
        if (OnButtonNoEvent != null) {
            OnButtonNoEvent(listNoParam);
        }
        if (OnButtonNoEvent1 != null) {
            OnButtonNoEvent1();
        }
        DestroySelf();
    }

    /// <summary>
    /// 点击了 确定 按钮
    /// </summary>
    public void ClickButtonOK() {
        // Same steps as ClickButtonYes, so the single middle button of the OK types reports as a
        // yes.
        if (OnButtonYesEvent != null) {
            OnButtonYesEvent(listYesParam);
        }
        if (OnButtonYesEvent1 != null) {
            OnButtonYesEvent1();
        }
        DestroySelf();
    }

    /// <summary>
    /// 点击了右边关闭按钮 (不操作)
    /// </summary>
    public void ClickButtonClose() {
        // Closing runs no callback, only the teardown.
        DestroySelf();
    }

    /// <summary>
    /// 初始化该弹出框类型
    /// </summary>
    /// <param name="type">弹出框类型</param>
    void Init(Enum_Type type) {
        // Sets default labels and sprite names for the chosen type and resets the button tween
        // scales to one. Each _Close variant differs from its plain type only by showing
        // objButtonClose.
        this.type = type;
        switch (type) {
            // 表现为这个界面上只有一个确定按钮
            case Enum_Type.ButtonOK:
                objButtonYesNo.SetActive(false);
                objButtonOK.SetActive(true);
                objButtonClose.SetActive(false);

                labelButtonMiddle.text = "确定";
                spriteButtonMiddle.spriteName = "zjm-an-z1";
                conMiddle.currSpriteName = "zjm-an-z1";
                conMiddle.nextSpriteName = "zjm-an-z2";

                tweenMiddle.transform.localScale = Vector3.one;
                break;
            // 表现为这个界面上只有确定取消按钮
            case Enum_Type.ButtonYesNo:
                objButtonYesNo.SetActive(true);
                objButtonOK.SetActive(false);
                objButtonClose.SetActive(false);

                labelButtonLeft.text = "确定";
                labelButtonRight.text = "取消";
                spriteButtonLeft.spriteName = "zjm-an-z1";
                spriteButtonRight.spriteName = "slsb-an-z1";
                conLeft.currSpriteName = "zjm-an-z1";
                conLeft.nextSpriteName = "zjm-an-z2";
                conRight.currSpriteName = "slsb-an-z1";
                conRight.nextSpriteName = "slsb-an-z2";

                tweenLeft.transform.localScale = Vector3.one;
                tweenRight.transform.localScale = Vector3.one;
                break;
            // 表现为这个界面上有关闭按钮和一个确定按钮
            case Enum_Type.ButtonOK_Close:
                objButtonYesNo.SetActive(false);
                objButtonOK.SetActive(true);
                objButtonClose.SetActive(true);

                labelButtonMiddle.text = "确定";
                spriteButtonMiddle.spriteName = "zjm-an-z1";
                conMiddle.currSpriteName = "zjm-an-z1";
                conMiddle.nextSpriteName = "zjm-an-z2";

                tweenMiddle.transform.localScale = Vector3.one;
                break;
            // 表现为这个界面上有关闭按钮和确定取消按钮
            case Enum_Type.ButtonYesNo_Close:
                objButtonYesNo.SetActive(true);
                objButtonOK.SetActive(false);
                objButtonClose.SetActive(true);

                labelButtonLeft.text = "确定";
                labelButtonRight.text = "取消";
                spriteButtonLeft.spriteName = "zjm-an-z1";
                spriteButtonRight.spriteName = "slsb-an-z1";
                conLeft.currSpriteName = "zjm-an-z1";
                conLeft.nextSpriteName = "zjm-an-z2";
                conRight.currSpriteName = "slsb-an-z1";
                conRight.nextSpriteName = "slsb-an-z2";

                tweenLeft.transform.localScale = Vector3.one;
                tweenRight.transform.localScale = Vector3.one;
                break;
        }
    }

    /// <summary>
    /// 设置当前创建的弹出框按钮上的文字以及按钮的贴图
    /// 请在创建当前弹出框之后调用
    /// </summary>
    /// <param name="leftText">左边按钮上的文字，如果为空，则不设置;必须与弹出框类型相对应</param>
    /// <param name="rightText">右边按钮上的文字，如果为空，则不设置;必须与弹出框类型相对应</param>
    /// <param name="leftMiddleImage1">左边按钮现态资源名，如果为空，则不设置;必须与弹出框类型相对应</param>
    /// <param name="leftMiddleImage2">左边按钮动态资源名，如果为空，则不设置;必须与弹出框类型相对应</param>
    /// <param name="rightImage1">右边按钮现态资源名，如果为空，则不设置;必须与弹出框类型相对应</param>
    /// <param name="rightImage2">右边按钮动态资源名，如果为空，则不设置;必须与弹出框类型相对应</param>
    public static void SetMessageBox(Transform trans, Enum_ButtonFlash flashType, string leftMiddleText, string rightText = "",
        string leftMiddleImage1 = "", string leftMiddleImage2 = "", string rightImage1 = "", string rightImage2 = "") {
        // A null transform, such as a failed ShowMessageBox result, or one without a MessageBox
        // component does nothing.
        if (trans == null) {
            return;
        }

        MessageBox mb = trans.GetComponent<MessageBox>();
        if (mb == null) {
            return;
        }
        // Each argument is written as given, empty strings included. For example, for the ButtonOK
        // box in MainMenuBLL.ClickDuiHuanMa, only leftMiddleText and the first two image names are
        // used: the middle button gets the first as its current sprite and the second as its next
        // sprite, and rightText is ignored.
        switch (mb.type) {
            // 表现为这个界面上只有一个确定按钮或有关闭按钮和一个确定按钮
            case Enum_Type.ButtonOK:
            case Enum_Type.ButtonOK_Close:

                mb.labelButtonMiddle.text = leftMiddleText;
                mb.spriteButtonMiddle.spriteName = leftMiddleImage1;
                mb.conMiddle.currSpriteName = leftMiddleImage1;
                mb.conMiddle.nextSpriteName = leftMiddleImage2;
                mb.tweenMiddle.transform.localScale = Vector3.one;
                break;
            // 表现为这个界面上只有确定取消按钮
            // 表现为这个界面上有关闭按钮和确定取消按钮
            case Enum_Type.ButtonYesNo:
            case Enum_Type.ButtonYesNo_Close:

                mb.labelButtonLeft.text = leftMiddleText;
                mb.labelButtonRight.text = rightText;
                mb.spriteButtonLeft.spriteName = leftMiddleImage1;
                mb.spriteButtonRight.spriteName = rightImage1;
                mb.conLeft.currSpriteName = leftMiddleImage1;
                mb.conLeft.nextSpriteName = leftMiddleImage2;
                mb.conRight.currSpriteName = rightImage1;
                mb.conRight.nextSpriteName = rightImage2;
                mb.tweenLeft.transform.localScale = Vector3.one;
                mb.tweenRight.transform.localScale = Vector3.one;
                break;
        }

        switch (flashType) {
            case Enum_ButtonFlash.None:
                break;
            case Enum_ButtonFlash.ButtonLeft:

                break;
            case Enum_ButtonFlash.ButtonRight:

                break;
            case Enum_ButtonFlash.Both:

                break;
        }
    }

    /// <summary>
    /// Maps xianShi_type onto the three markers. Left lights marker 1, Right marker 2, Middle
    /// marker 3, LeftRight markers 1 and 2, and None lights none.
    /// </summary>
    void ShowXianShi() {
        switch (xianShi_type) {
            case Enum_XianShi_Type.ButtonNone:
                objXianShi_1.SetActive(false);
                objXianShi_2.SetActive(false);
                objXianShi_3.SetActive(false);
                break;
            case Enum_XianShi_Type.ButtonLeft:
                objXianShi_1.SetActive(true);
                objXianShi_2.SetActive(false);
                objXianShi_3.SetActive(false);
                break;
            case Enum_XianShi_Type.ButtonRight:
                objXianShi_1.SetActive(false);
                objXianShi_2.SetActive(true);
                objXianShi_3.SetActive(false);
                break;
            case Enum_XianShi_Type.ButtonMiddle:
                objXianShi_1.SetActive(false);
                objXianShi_2.SetActive(false);
                objXianShi_3.SetActive(true);
                break;
            case Enum_XianShi_Type.ButtonLeftRight:
                objXianShi_1.SetActive(true);
                objXianShi_2.SetActive(true);
                objXianShi_3.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 创建一个由 确定/取消 构成的弹出框
    /// </summary>
    /// <param name="type">弹出框界面类型</param>
    /// <param name="info">显示的文字信息</param>
    /// <param name="yesEvent">当点击了 确定 按钮之后的回调事件</param>
    /// <param name="yesParam">回调触发事件的时候携带的参数</param>
    /// <param name="noEvent">当点击了 取消 按钮之后的回调事件</param>
    /// <param name="noParam">回调触发事件的时候携带的参数</param>
    /// <returns>当前创建的弹出框对象 或者 空(null)</returns>
    public static Transform ShowMessageBox(Enum_Type type, string info, ButtonYesEvent yesEvent, ButtonNoEvent noEvent,
        List<object> yesParam = null, List<object> noParam = null) {
        // If the prefab loads but has no MessageBox component, the transform is still returned
        // unconfigured and isShow is left as it was.
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "MessageBox");
        if (trans != null) {
            trans.localPosition = new Vector3(250, 250, 0);
            MessageBox mb = trans.GetComponent<MessageBox>();
            if (mb != null) {
                mb.Init(type);

                mb.labelInfo.text = info;

                mb.OnButtonYesEvent = yesEvent;
                mb.OnButtonNoEvent = noEvent;

                mb.listYesParam = yesParam;
                mb.listNoParam = noParam;

                mb.ShowXianShi();
                isShow = true;
            }
        }
        return trans;
    }

    /// <summary>
    /// 创建一个不带参数的弹出框
    /// </summary>
    /// <param name="type">弹出框界面类型</param>
    /// <param name="info">显示的文字信息</param>
    /// <param name="yesEvent">当点击了 确定 按钮之后的回调事件</param>
    /// <param name="noEvent">当点击了 取消 按钮之后的回调事件</param>
    /// <returns>当前创建的弹出框对象 或者 空(null)</returns>
    public static Transform ShowMessageBox(Enum_Type type, string info, ButtonYesEvent1 yesEvent = null, ButtonNoEvent1 noEvent = null) {
        // Same steps as the list overload, but fills the parameterless callbacks. With both left
        // null, a click only closes the box.
        Transform trans = ObjectManager.LoadPrefab(Enum_PoolName.God.ToString(), "MessageBox");
        if (trans != null) {
            trans.localPosition = new Vector3(250, 250, 0);
            MessageBox mb = trans.GetComponent<MessageBox>();
            if (mb != null) {
                mb.Init(type);

                mb.labelInfo.text = info;

                mb.OnButtonYesEvent1 = yesEvent;
                mb.OnButtonNoEvent1 = noEvent;

                mb.ShowXianShi();
                isShow = true;
            }
        }
        return trans;
    }
}
