/*
 * When isRunDestroy is set at Start, waits delayDestroyTime seconds and then destroys targetObj,
 * not this object; an unset targetObj makes the timer do nothing.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 删除物品
/// </summary>
public class EffectAnim4 : MonoBehaviour {
    public bool isRunDestroy;                  // 定时删除
    public GameObject targetObj;               // 调数通的目标索引,浮动2
    public float delayDestroyTime;             // 延迟销毁时间

    private void Start() {
        if (isRunDestroy) {
            StartCoroutine(RunDestroy());
        }
    }

    private IEnumerator RunDestroy() {
        // A zero delay still yields once before the destroy.
        yield return new WaitForSeconds(delayDestroyTime);
        DestroyMyself();
        StopCoroutine("RunDestroy");
    }

    private void DestroyMyself() {
        if (targetObj != null) {
            Destroy(targetObj);
        }
    }
}
