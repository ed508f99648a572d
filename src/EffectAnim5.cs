/*
 * Init starts a timer that removes this object with DestroyImmediate after delayDel seconds (1.5
 * by default); nothing happens until Init is called.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// TNT的延迟
/// </summary>
public class EffectAnim5 : MonoBehaviour {
    public float delayDel = 1.5f;

    private void Start() {

    }

    public void Init() {
        StartCoroutine(DelayDelMyself(delayDel));
    }

    IEnumerator DelayDelMyself(float delayDel) {
        yield return new WaitForSeconds(delayDel);
        if (gameObject) {
            DestroyImmediate(gameObject);
        }
    }
}
