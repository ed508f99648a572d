using UnityEngine;

/// <summary>
/// 无尽模式初始化信息类
/// </summary>
public class EndlessMessageBLL : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }
    /// <summary>
    /// Destroys immediately, so the object is gone within the same frame.
    /// </summary>
    public void DestroySelf()
    {
        GameObject.DestroyImmediate(this.gameObject);
    }
}
