/*
 * Settings panel that remembers the object it replaced, reactivates that object on back, and
 * destroys itself. Its music and effect clicks only flip marker objects.
 */
using UnityEngine;

public class MenuSettingBLL : MonoBehaviour {

    GameObject obj;

    public GameObject obj_music;
    public GameObject obj_effect;

    // Use this for initialization
    void Start() {

    }

    // 初始化
    public void Init(GameObject obj) {
        Debug.Log("不同界面传递不同的obj: " + obj);
        this.obj = obj;
    }

    // 点击返回 (左下角)
    public void ClickBack() {
        // If Init was never called, obj is null and back does nothing.
        if (obj) {
            obj.SetActive(true);
            DestroyImmediate(gameObject);
        }
    }

    // 点击 打开/关闭 背景音乐
    public void ClickMusic() {
        bool b = obj_music.activeSelf;
        b = !b;
        obj_music.SetActive(b);
    }

    // 点击 打开/关闭 音效
    public void ClickEffect() {
        bool b = obj_effect.activeSelf;
        b = !b;
        obj_effect.SetActive(b);
    }
}
