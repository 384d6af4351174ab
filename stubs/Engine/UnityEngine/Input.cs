// Stand-in for the Unity engine's Input: one pointer (mouse button 0 and one touch) whose state
// the host feeds for each frame, and no keyboard (the engine is a host these machines lack).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector2 s_FedPosition;
        static bool s_FedPressed;
        static Vector2 s_Position;
        static Vector2 s_LastPosition;
        static bool s_Pressed;
        static bool s_Down;
        static bool s_Up;

        internal static void Feed(Vector2 position, bool pressed)
        {
            s_FedPosition = position;
            s_FedPressed = pressed;
        }

        internal static void NextFrame()
        {
            s_LastPosition = s_Position;
            s_Position = s_FedPosition;
            s_Down = s_FedPressed && !s_Pressed;
            s_Up = !s_FedPressed && s_Pressed;
            s_Pressed = s_FedPressed;
            if (s_Down) s_LastPosition = s_Position;
        }

        public static Vector3 mousePosition { get { return new Vector3(s_Position.x, s_Position.y, 0); } }

        public static bool mousePresent { get { return true; } }

        public static bool touchSupported { get { return true; } }

        public static bool multiTouchEnabled { get; set; }

        public static bool GetMouseButton(int button) { return button == 0 && s_Pressed; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }

        // A touch is there while pressed and in the frame it ends.
        public static int touchCount { get { return s_Pressed || s_Up ? 1 : 0; } }

        /// <summary>
        /// The index is ignored, so any index gives the single pointer's touch; Unity throws for an
        /// index outside touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            var t = new Touch();
            t.fingerId = 0;
            t.position = s_Position;
            t.deltaPosition = s_Position - s_LastPosition;
            t.deltaTime = Time.deltaTime;
            t.tapCount = 1;
            if (s_Down) t.phase = TouchPhase.Began;
            else if (s_Up) t.phase = TouchPhase.Ended;
            else if (t.deltaPosition != Vector2.zero) t.phase = TouchPhase.Moved;
            else t.phase = TouchPhase.Stationary;
            return t;
        }

        public static Touch[] touches
        {
            get
            {
                var list = new List<Touch>();
                for (var i = 0; i < touchCount; i++) list.Add(GetTouch(i));
                return list.ToArray();
            }
        }

        public static bool anyKey { get { return s_Pressed; } }

        public static bool anyKeyDown { get { return s_Down; } }

        /// <summary>
        /// There is no keyboard here: every key query, GetButtonDown and GetAxis return false or 0,
        /// whereas Unity reads the actual device.
        /// </summary>
        public static bool GetKey(KeyCode key) { return false; }

        public static bool GetKeyDown(KeyCode key) { return false; }

        public static bool GetKeyUp(KeyCode key) { return false; }

        public static bool GetKeyDown(string key) { return false; }

        public static bool GetButtonDown(string name) { return false; }

        public static float GetAxis(string axisName) { return 0f; }

        public static string inputString { get { return ""; } }

        public static Vector3 acceleration { get { return Vector3.zero; } }
    }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public Vector2 rawPosition { get { return position; } }
        public Vector2 deltaPosition { get; set; }
        public float deltaTime { get; set; }
        public int tapCount { get; set; }
        public TouchPhase phase { get; set; }
    }

    public enum TouchPhase
    {
        Began = 0,
        Moved = 1,
        Stationary = 2,
        Ended = 3,
        Canceled = 4
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48,
        Alpha1 = 49,
        Alpha2 = 50,
        Alpha3 = 51,
        A = 97,
        B = 98,
        C = 99,
        D = 100,
        E = 101,
        F = 102,
        G = 103,
        H = 104,
        I = 105,
        J = 106,
        K = 107,
        L = 108,
        M = 109,
        N = 110,
        O = 111,
        P = 112,
        Q = 113,
        R = 114,
        S = 115,
        T = 116,
        U = 117,
        V = 118,
        W = 119,
        X = 120,
        Y = 121,
        Z = 122,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324
    }
}
