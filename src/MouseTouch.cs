/*
 * Turns the left mouse button into touch-like phases each time UpdatePhase runs, keeping the
 * cursor position in vecNow; Start sets vecNow so the first comparison starts from the real
 * cursor.
 */
using UnityEngine;

/// <summary>
/// 用鼠标模拟一个手指: UpdatePhase turns the left button into touch phases.
/// </summary>
public class MouseTouch
{
    public MouseTouchPhase phase = MouseTouchPhase.None;
    public Vector3 vecNow;
    bool isUpLate; // 同一帧按下又松开: 下一帧报 Ended

    public void Start()
    {
        phase = MouseTouchPhase.None;
        vecNow = Input.mousePosition;
    }

    public void UpdatePhase()
    {
        Vector3 vecLast = vecNow;
        vecNow = Input.mousePosition;
        if (Input.GetMouseButtonDown(0))
        {
            phase = MouseTouchPhase.Began;
            isUpLate = Input.GetMouseButtonUp(0);
        }
        else if (Input.GetMouseButtonUp(0) || isUpLate)
        {
            phase = MouseTouchPhase.Ended;
            isUpLate = false;
        }
        else if (Input.GetMouseButton(0))
        {
            // While the button is held, Moved is reported only on frames where the cursor moved; a
            // still button gives None, which PlayerInput ignores.
            phase = vecNow != vecLast ? MouseTouchPhase.Moved : MouseTouchPhase.None;
        }
        else
        {
            phase = MouseTouchPhase.None;
        }
    }
}
