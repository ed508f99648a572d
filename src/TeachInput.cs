/*
 * Drives a tutorial step that waits for one specific swipe. Update runs touch handling only while
 * PlayerManager is waiting for input and the game is neither paused nor over. HandleControls_touch
 * builds a Swipe from the first finger's Began position and time, closes it on a long enough move
 * or on release, and classifies it with AnalyzeSwipe. HandleSwipe then issues the player command
 * and reports TeachSuccess only when the direction matches AimAction. HandleControls_mouse follows
 * the same path using MouseTouch, whose phase advances through UpdateMousePhase.
 */
using UnityEngine;

public class TeachInput : MonoBehaviour {

    int iPixel_Click = 0;
    float fTime_MinMove = 0;

    public Enum_PlayerAction AimAction;

    Swipe m_swipe;
    SwipeDir m_eSwipeDir;

    MouseTouch m_MouseTouch;

    // Use this for initialization
    public void Start()
    {
        m_MouseTouch = new MouseTouch();
        m_MouseTouch.Start();

        m_swipe = new Swipe();
        // The click dead zone in pixels and the minimum time before a move counts both come from
        // PlayerManager.
        iPixel_Click = PlayerManager.ins.iPixel_Click;
        fTime_MinMove = PlayerManager.ins.fTime_MinMove;
    }

    // Update is called once per frame
    public void Update()
    {
        if (!PlayerManager.ins.waitForInput)
        {
        
            return;
        }
        if (GameMainBLL.ins != null)
        {
            if (GodBLL.isPause || GameMainBLL.ins.isGameOver)
            {
            
                return;
            }
        }
        HandleControls_touch();
    }

    void FixedUpdate()
    {
    
    }

    //--------------------------------------------------

    /// <summary>
    /// 判断手指的动作
    /// </summary>
    public void HandleControls_touch()
    {
        if (Input.touchCount > 0)
        {
            // Only the first touch is read, and any other fingers are ignored.
            Touch touch = Input.touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                Debug.Log("手指按下时间" + Time.time);
                m_swipe = new Swipe();
                m_swipe.start = touch.position;
                m_swipe.startTime = Time.time;
            }
            else if (m_swipe != null)
            {
                // A move closes the swipe only after fTime_MinMove seconds have passed since it
                // began. Release or cancel closes it at once.
                if ((touch.phase == TouchPhase.Moved && Time.time - m_swipe.startTime > fTime_MinMove)
                 || (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
                {
                    Debug.Log("判定手指划动成立的时间" + Time.time);
                    Debug.Log("时间差为" + (Time.time - m_swipe.startTime));
                    m_swipe.endTime = Time.time;
                    m_swipe.end = touch.position;
                    SwipeDir _swipeDir = AnalyzeSwipe(m_swipe);

                    if (_swipeDir != SwipeDir.None)
                    {
                        HandleSwipe(_swipeDir);

                        // A recognised swipe consumes the gesture, so one stroke yields at most
                        // one command until the next Began.
                        m_swipe = null;
                    }
                }
            }

            // On release, a stroke that stayed inside the dead zone is discarded as a tap.
            // Recognised strokes were already cleared above.
            if (touch.phase == TouchPhase.Ended && m_swipe != null)
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = touch.position;
                if (AnalyzeSwipe(m_swipe) == SwipeDir.None)
                {
                    m_swipe = null;
                }
            }
        }

    }

    public void HandleControls_mouse()
    {
        if (m_MouseTouch.phase != MouseTouchPhase.None)
        {
            // 鼠标 开始
            if (m_MouseTouch.phase == MouseTouchPhase.Began)
            {
                m_swipe = new Swipe();
                m_swipe.start = m_MouseTouch.vecNow;
                m_swipe.startTime = Time.time;
            }
            // Unlike the touch path, this check also runs on the Began frame itself.
            if (m_swipe != null)
            {
                if ((m_MouseTouch.phase == MouseTouchPhase.Moved && Time.time - m_swipe.startTime > fTime_MinMove)
                 || (m_MouseTouch.phase == MouseTouchPhase.Ended || m_MouseTouch.phase == MouseTouchPhase.Canceled))
                {
                    m_swipe.endTime = Time.time;
                    m_swipe.end = m_MouseTouch.vecNow;
                    SwipeDir _swipeDir = AnalyzeSwipe(m_swipe);

                    if (_swipeDir != SwipeDir.None)
                    {
                        HandleSwipe(_swipeDir);

                        m_swipe = null;
                    }
                }
            }

            if (m_MouseTouch.phase == MouseTouchPhase.Ended && m_swipe != null)
            {
                m_swipe.endTime = Time.time;
                m_swipe.end = m_MouseTouch.vecNow;
                if (AnalyzeSwipe(m_swipe) == SwipeDir.None)
                {
                    m_swipe = null;
                }
            }
        }
    }

    /// <summary>
    /// 对划动的回调做出判断
    /// </summary>
    private SwipeDir AnalyzeSwipe(Swipe swipe)
    {
        Vector3 delta = swipe.end - swipe.start;
        SwipeDir _swipeDir = SwipeDir.None;
        // Both axes within iPixel_Click count as a tap. With 20, a delta of (15, -18) returns
        // None.
        if (Mathf.Abs(delta.x) <= iPixel_Click && Mathf.Abs(delta.y) <= iPixel_Click)
        {
            return SwipeDir.None;
        }
        // Vertical wins ties. With iPixel_Click 20, a delta of (30, 30) gives Up and (-40, 10)
        // gives Left.
        if (Mathf.Abs(delta.y) >= Mathf.Abs(delta.x))
        {
            if (delta.y > 0)
            {
                _swipeDir = SwipeDir.Up;
            }
            else
            {
                _swipeDir = SwipeDir.Down;
            }
        }
        else
        {
            if (delta.x > 0)
            {
                _swipeDir = SwipeDir.Right;
            }
            else
            {
                _swipeDir = SwipeDir.Left;
            }
        }
        return _swipeDir;
    }

    private void HandleSwipe(SwipeDir swipeDir)
    {
        if (!PlayerManager.ins.waitForInput)
        {
            return;
        }
        // A recognised swipe in the wrong direction does nothing here, yet the caller still
        // consumes it.
        bool success = false;
        switch (swipeDir)
        {
            case SwipeDir.Left:
                if (AimAction == Enum_PlayerAction.MoveLeft)
                {
                    success = true;
                    PlayerManager.ins.CommandLeft();
                }
                break;
            case SwipeDir.Right:
                if (AimAction == Enum_PlayerAction.MoveRight)
                {
                    success = true;
                    PlayerManager.ins.CommandRight();
                }
                break;
            case SwipeDir.Up:
                if (AimAction == Enum_PlayerAction.Jump)
                {
                    success = true;
                    PlayerManager.ins.CommandUp();
                }
                break;
            case SwipeDir.Down:
                if (AimAction == Enum_PlayerAction.Slide)
                {
                    success = true;
                    PlayerManager.ins.CommandDown();
                }
                break;
        }
        if (success)
        {
            PlayerManager.ins.TeachSuccess();
        }
    }

    //在UpdateView时更新_mouseTouch的phase
    public void UpdateMousePhase()
    {
        m_MouseTouch.UpdatePhase();
    }
}
