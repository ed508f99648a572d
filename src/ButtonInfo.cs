using UnityEngine;

/// <summary>
/// 教学时被移走的按钮: 记下原来的父节点和世界坐标, 教学结束放回去
/// </summary>
public class ButtonInfo
{
    public GameObject objButton;
    public Vector3 position;
    public Transform transParent;
}
