// Stand-in for UnityEngine.Input, KeyCode and Touch: keys the host presses are held for one frame; no mouse button is down and there are no touches.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static readonly HashSet<string> Held = new HashSet<string>();
        internal static readonly HashSet<string> Pending = new HashSet<string>();

        public static Vector3 mousePosition { get; set; }
        public static int touchCount { get { return 0; } }
        public static bool anyKey { get { return Held.Count > 0; } }
        public static bool anyKeyDown { get { return Held.Count > 0; } }
        public static bool touchSupported { get { return true; } }
        public static bool multiTouchEnabled { get; set; }

        public static bool GetKey(string name) { return Held.Contains(Norm(name)); }
        public static bool GetKeyDown(string name) { return Held.Contains(Norm(name)); }
        public static bool GetKeyUp(string name) { return false; }
        public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(KeyName(key)); }
        public static bool GetKeyUp(KeyCode key) { return false; }
        public static bool GetMouseButton(int button) { return false; }
        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetButton(string name) { return GetKey(name); }
        public static bool GetButtonDown(string name) { return GetKey(name); }
        public static float GetAxis(string name) { return 0f; }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentOutOfRangeException(nameof(index), "no touches");
        }

        /// <summary>The name GetKey(string) uses for a key code: "up", "escape", "a", "space".</summary>
        public static string KeyName(KeyCode key)
        {
            switch (key)
            {
                case KeyCode.UpArrow: return "up";
                case KeyCode.DownArrow: return "down";
                case KeyCode.LeftArrow: return "left";
                case KeyCode.RightArrow: return "right";
                default: return key.ToString().ToLowerInvariant();
            }
        }

        internal static string Norm(string name)
        {
            return (name ?? "").Trim().ToLowerInvariant();
        }

        /// <summary>Host.Frame moves pressed keys in for this frame and drops last frame's.</summary>
        internal static void NextFrame()
        {
            Held.Clear();
            foreach (string k in Pending) Held.Add(k);
            Pending.Clear();
        }
    }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public Vector2 deltaPosition;
        public TouchPhase phase;
        public int tapCount;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public enum KeyCode
    {
        None = 0,
        Backspace = 8,
        Tab = 9,
        Return = 13,
        Escape = 27,
        Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273,
        DownArrow = 274,
        RightArrow = 275,
        LeftArrow = 276,
        Mouse0 = 323,
        Mouse1 = 324
    }
}
