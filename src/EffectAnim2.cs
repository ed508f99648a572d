/*
 * Animation-event helper. AnimationStart enables the Animator and records whether SendToData may
 * act, HideAndShowNext shows objNext and stops the Animator, and SendToData sends "SendData" to
 * targetObj only when that flag was set.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 限时礼包
/// </summary>
public class EffectAnim2 : MonoBehaviour {
    public GameObject objNext;
    public Animator anim;
    public GameObject targetObj;        // 调数通的目标索引,浮动2

    public bool isUseFunc = false;

    private void Start() {

    }

    /// <summary>
    /// 动画开始
    /// </summary>
    public void AnimationStart(bool b) {
        isUseFunc = b;

        if (anim != null) {
            anim.enabled = true;
        }
    }

    /// <summary>
    /// 1.暂时关闭自己 2.打开返回按键
    /// </summary>
    public void HideAndShowNext() {
        if (objNext != null) {
            objNext.SetActive(true);
        }
        if (anim != null) {
            anim.enabled = false;
        }
    }

    /// <summary>
    /// 发送签到数据
    /// </summary>
    public void SendToData() {
        if (isUseFunc) {

            // With the flag set, targetObj must be assigned.
            targetObj.SendMessage("SendData");
        }
    }
}
