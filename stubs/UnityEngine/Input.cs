// Stand-in for Unity's UnityEngine.Input with Touch, TouchPhase and KeyCode: input queued by Engine for the next frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly List<Touch> queuedTouches = new List<Touch>();
        static readonly List<Touch> touches = new List<Touch>();
        static readonly List<KeyCode> queuedKeys = new List<KeyCode>();
        static readonly List<KeyCode> keys = new List<KeyCode>();
        static bool queuedClick;
        static bool mouseDown;
        static Vector3 queuedMousePosition;

        public static int touchCount
        {
            get { return touches.Count; }
        }

        public static Vector3 mousePosition { get; private set; }

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetMouseButtonDown(int button)
        {
            // Only button 0 in the frame after a click; unlike Unity, mousePosition moves only on
            // clicks.
            return button == 0 && mouseDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetKeyDown(string name)
        {
            // An unknown name just gives false; Unity throws ArgumentException.
            return keys.Exists(key => string.Equals(key.ToString(), name, StringComparison.OrdinalIgnoreCase));
        }

        internal static void QueueTouch(Vector2 position)
        {
            // Each queued touch lasts one frame in phase Began; Unity keeps a touch across frames
            // through Moved, Stationary and Ended.
            queuedTouches.Add(new Touch { position = position, phase = TouchPhase.Began, fingerId = queuedTouches.Count });
        }

        internal static void QueueClick(Vector2 position)
        {
            queuedClick = true;
            queuedMousePosition = position;
        }

        internal static void QueueKey(KeyCode key)
        {
            queuedKeys.Add(key);
        }

        internal static void BeginFrame()
        {
            touches.AddRange(queuedTouches);
            keys.AddRange(queuedKeys);
            queuedTouches.Clear();
            queuedKeys.Clear();
            if (queuedClick)
            {
                mouseDown = true;
                mousePosition = queuedMousePosition;
                queuedClick = false;
            }
        }

        internal static void EndFrame()
        {
            touches.Clear();
            keys.Clear();
            mouseDown = false;
        }

        internal static void Clear()
        {
            EndFrame();
            queuedTouches.Clear();
            queuedKeys.Clear();
            queuedClick = false;
            mousePosition = Vector3.zero;
        }
    }

    public struct Touch
    {
        public Vector2 position { get; set; }

        public TouchPhase phase { get; set; }

        public int fingerId { get; set; }
    }

    public enum TouchPhase
    {
        Began
    }

    public enum KeyCode
    {
        Escape = 27,
        A = 97,
        B,
        C,
        D,
        E,
        F,
        G,
        H,
        I,
        J,
        K,
        L,
        M,
        N,
        O,
        P,
        Q,
        R,
        S,
        T,
        U,
        V,
        W,
        X,
        Y,
        Z
    }
}
