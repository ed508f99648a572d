// Stand-in for UnityEngine's Input, Touch, TouchPhase and KeyCode (engine not available here): start/ and tests feed it.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { Escape, Space, UpArrow, DownArrow, RightArrow, LeftArrow }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> setHeld = new HashSet<KeyCode>(), setDown = new HashSet<KeyCode>();
        static readonly bool[] arrHeld = new bool[3], arrDown = new bool[3], arrUp = new bool[3];
        static Touch[] arrTouch = new Touch[0];

        /// <summary>
        /// Nothing in this stub assigns mousePosition, so it stays Vector3.zero, unlike Unity,
        /// where it follows the pointer.
        /// </summary>
        public static Vector3 mousePosition { get; private set; }
        public static Touch[] touches { get { return (Touch[])arrTouch.Clone(); } }
        public static int touchCount { get { return arrTouch.Length; } }

        public static bool GetKeyDown(KeyCode key) { return setDown.Contains(key); }
        public static bool GetMouseButton(int button) { return arrHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return arrDown[button]; }
        public static bool GetMouseButtonUp(int button) { return arrUp[button]; }

        // Setters for start/ and tests: a change shows as down/up until the end of the frame.
        public static void SetKey(KeyCode key, bool pressed)
        {
            // A key release records no up state, and this stub has no GetKey or GetKeyUp, which
            // Unity provides.
            if (pressed && setHeld.Add(key)) setDown.Add(key);
            else if (!pressed) setHeld.Remove(key);
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            if (pressed == arrHeld[button]) return;
            arrHeld[button] = pressed;
            if (pressed) arrDown[button] = true; else arrUp[button] = true;
        }


        public static void SetTouches(params Touch[] touches) { arrTouch = touches ?? new Touch[0]; }

        // Called by EngineLoop after each frame: Began/Moved touches become Stationary, Ended/Canceled ones go away.
        internal static void EndFrame()
        {
            setDown.Clear();
            for (int i = 0; i < 3; i++) arrDown[i] = arrUp[i] = false;
            List<Touch> listLeft = new List<Touch>();
            foreach (Touch t in arrTouch)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) continue;
                Touch k = t;
                k.phase = TouchPhase.Stationary;
                listLeft.Add(k);
            }
            arrTouch = listLeft.ToArray();
        }
    }
}
