/*
 * Component whose Start and Update are empty, so it does nothing.
 */
using UnityEngine;
using dradevan.Tools;
using dradevan.Item;

/// <summary>
/// 游戏主控制器
/// </summary>
public class GameMainController : MonoBehaviour
{
    void Start()
    {


    }

    void Update()
    {
    }
}
