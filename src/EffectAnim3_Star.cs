/*
 * HideMyself stops the assigned Animator; targetObj is not read here.
 */
using UnityEngine;
using dradevan.Item;

/// <summary>
/// 限时礼包
/// </summary>
public class EffectAnim3_Star : MonoBehaviour {
    public Animator anim;
    public GameObject targetObj;        // 调数通的目标索引,浮动2


    public void HideMyself() {
        anim.enabled = false;
    }
}
