/*
 * Keeps a static stack of hidden interface objects: PressIn pushes one before a jump, and Popup
 * returns the latest one on the way back.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 界面足迹: 从一个界面跳到另一个界面前, 把要隐藏的界面压栈; 返回时弹出恢复
/// </summary>
public class Footprint_CS
{
    public class FootNode
    {
        public GameObject obj;
    }

    public static bool isOpenFoot = false;  //当前是否经由足迹跳转
    private static Stack<FootNode> stackFoot = new Stack<FootNode>();

    public static void PressIn(GameObject obj)
    {
        FootNode node = new FootNode();
        node.obj = obj;
        stackFoot.Push(node);
    }

    //栈空时返回 null
    public static FootNode Popup()
    {
        return stackFoot.Count > 0 ? stackFoot.Pop() : null;
    }

    public static void Clear()
    {
        stackFoot.Clear();
        // Clearing also ends footprint navigation, so isOpenFoot is reset along with the stack.
        isOpenFoot = false;
    }
}
