/*
 * Gives an animation two actions on the referenced obj, destroying it or deactivating it, and each
 * does nothing when obj is unset.
 */
using UnityEngine;

public class EffectAnim : MonoBehaviour {
    public GameObject obj;
    private bool isUseFunc = false;

    private void Start() {

    }

    /// <summary>
    /// 一定要删除
    /// </summary>
    public void DestroyMyself() {
        if (obj != null) {
            Destroy(obj);
        }
    }

    public void HideMyself() {
        if (obj != null) {
            obj.SetActive(false);
        }
    }
}
