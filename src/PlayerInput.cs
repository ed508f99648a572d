/*
 * Start must run before Update, since Update uses the MouseTouch it creates. Each Update refreshes
 * the mouse phase even while input is off, so its position and pending release stay current; then
 * arrow keys and space fire commands directly, and the first touch, or the mouse when there is no
 * touch, goes through HandlePhase. HandlePhase builds a Swipe, AnalyzeSwipe classifies it as a
 * direction or a tap, and HandleSwipe issues the matching PlayerManager command.
 */
using UnityEngine;

/// <summary>
/// 玩家操作: reads touches, the mouse and the arrow keys each frame and turns a swipe into a
/// PlayerManager command (up jump, down slide, left/right change lane, tap attack).
/// </summary>
public class PlayerInput
{
    bool isEnable = true;
    Swipe m_swipe;
    MouseTouch m_MouseTouch;

    public void Start()
    {
        m_MouseTouch = new MouseTouch();
        m_MouseTouch.Start();
    }

    public void SetPlayerInput(bool enable)
    {
        isEnable = enable;
        // 关闭时丢掉进行中的划动
        if (!enable)
        {
            m_swipe = null;
        }
    }

    public void Update()
    {
        m_MouseTouch.UpdatePhase();
        if (!isEnable || PlayerManager.ins == null)
        {
            return;
        }
        // Pause and game-over block input only when GameMainBLL.ins exists.
        if (GameMainBLL.ins != null && (GodBLL.isPause || GameMainBLL.ins.isGameOver))
        {
            return;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow)) HandleSwipe(SwipeDir.Up);
        if (Input.GetKeyDown(KeyCode.DownArrow)) HandleSwipe(SwipeDir.Down);
        if (Input.GetKeyDown(KeyCode.LeftArrow)) HandleSwipe(SwipeDir.Left);
        if (Input.GetKeyDown(KeyCode.RightArrow)) HandleSwipe(SwipeDir.Right);
        if (Input.GetKeyDown(KeyCode.Space)) HandleSwipe(SwipeDir.Tap);

        if (Input.touchCount > 0)
        {
            Touch touch = Input.touches[0];
            // Touch phases are mapped onto MouseTouchPhase so touches and the mouse share
            // HandlePhase; Stationary becomes None and is ignored, and Canceled drops the swipe
            // without a command.
            HandlePhase(touch.phase == TouchPhase.Began ? MouseTouchPhase.Began :
                        touch.phase == TouchPhase.Moved ? MouseTouchPhase.Moved :
                        touch.phase == TouchPhase.Ended ? MouseTouchPhase.Ended :
                        touch.phase == TouchPhase.Canceled ? MouseTouchPhase.Canceled : MouseTouchPhase.None, touch.position);
        }
        else
        {
            HandlePhase(m_MouseTouch.phase, m_MouseTouch.vecNow);
        }
    }

    /// <summary>
    /// A swipe fires once, as soon as it leaves the click box after fTime_MinMove; a release
    /// inside the box is a tap.
    /// </summary>
    void HandlePhase(MouseTouchPhase phase, Vector3 pos)
    {
        if (phase == MouseTouchPhase.Began)
        {
            m_swipe = new Swipe();
            m_swipe.start = pos;
            m_swipe.startTime = Time.time;
            return;
        }
        if (m_swipe == null || phase == MouseTouchPhase.None)
        {
            return;
        }
        m_swipe.end = pos;
        m_swipe.endTime = Time.time;
        SwipeDir dir = AnalyzeSwipe(m_swipe);
        if (phase == MouseTouchPhase.Moved)
        {
            // Example: with fTime_MinMove 0.1, a drag past the click box at 0.05 s waits; the next
            // Moved frame after 0.1 s still outside the box fires and clears the swipe, so later
            // moves and the release do nothing.
            if (dir != SwipeDir.Tap && Time.time - m_swipe.startTime > PlayerManager.ins.fTime_MinMove)
            {
                HandleSwipe(dir);
                m_swipe = null;
            }
            return;
        }
        if (phase == MouseTouchPhase.Ended)
        {
            HandleSwipe(dir);
        }
        m_swipe = null;
    }

    SwipeDir AnalyzeSwipe(Swipe swipe)
    {
        Vector3 delta = swipe.end - swipe.start;
        int iPixel = PlayerManager.ins.iPixel_Click;
        // Worked case: iPixel_Click 20 and delta (15, -30) is outside the box, and |y| 30 ≥ |x| 15
        // gives Down. Ties go vertical.
        if (Mathf.Abs(delta.x) <= iPixel && Mathf.Abs(delta.y) <= iPixel)
        {
            return SwipeDir.Tap;
        }
        if (Mathf.Abs(delta.y) >= Mathf.Abs(delta.x))
        {
            return delta.y > 0 ? SwipeDir.Up : SwipeDir.Down;
        }
        return delta.x > 0 ? SwipeDir.Right : SwipeDir.Left;
    }

    void HandleSwipe(SwipeDir dir)
    {
        switch (dir)
        {
            case SwipeDir.Up: PlayerManager.ins.CommandUp(); break;
            case SwipeDir.Down: PlayerManager.ins.CommandDown(); break;
            case SwipeDir.Left: PlayerManager.ins.CommandLeft(); break;
            case SwipeDir.Right: PlayerManager.ins.CommandRight(); break;
            case SwipeDir.Tap: PlayerManager.ins.CommandAttack(); break;
        }
    }
}
