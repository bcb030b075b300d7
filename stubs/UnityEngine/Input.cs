// Stand-in for the Unity engine: Time, Input (what the host pressed), Touch, KeyCode and Cursor.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>The host steps fixed frames; time and deltaTime are scaled by timeScale, realtimeSinceStartup is not.</summary>
    public static class Time
    {
        private static double s_time, s_real;
        private static float s_timeScale = 1;

        public static float time => (float)s_time;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => (float)s_real;
        public static int frameCount { get; private set; }

        public static float timeScale
        {
            get => s_timeScale;
            set => s_timeScale = Math.Max(0f, value);
        }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            deltaTime = frame * s_timeScale;
            s_time += deltaTime;
            s_real += frame;
        }

        internal static void Reset()
        {
            s_time = s_real = 0;
            s_timeScale = 1;
            deltaTime = unscaledDeltaTime = 0;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space, Delete,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow,
        F1, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        LeftShift, RightShift, LeftControl, RightControl, LeftAlt, RightAlt,
        Mouse0, Mouse1, Mouse2
    }

    public struct Touch
    {
        public Touch(int fingerId) : this() { this.fingerId = fingerId; }

        public int fingerId { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>Keys pressed through Engine.PressKey count for one frame; mouse buttons and touches stay as set.</summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static readonly HashSet<int> mouse = new HashSet<int>();
        internal static Touch[] touchList = new Touch[0];

        public static bool GetKeyDown(KeyCode key) => pressed.Contains(key);
        /// <summary>
        /// GetKey matches GetKeyDown here, so it is true only in the frame of the press; in Unity
        /// GetKey stays true every frame while the key is held.
        /// </summary>
        public static bool GetKey(KeyCode key) => pressed.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetKey(string name) => GetKey(Parse(name));
        /// <summary>
        /// Only keys count here; Unity's anyKeyDown is also true in the first frame a mouse button
        /// goes down.
        /// </summary>
        public static bool anyKeyDown => pressed.Count > 0;

        public static bool GetMouseButton(int button) => mouse.Contains(button);

        public static int touchCount => touchList.Length;
        public static Touch[] touches => (Touch[])touchList.Clone();
        public static Touch GetTouch(int index) => touchList[index];

        // Key names as the engine spells them: "escape", "space", "return", "a", "1", "up", "f12".
        private static KeyCode Parse(string name)
        {
            string n = name.Trim().ToLowerInvariant();
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            switch (n)
            {
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
                case "enter": return KeyCode.Return;
                case "left shift": return KeyCode.LeftShift;
                case "right shift": return KeyCode.RightShift;
            }
            if (n.Length > 0 && char.IsLetter(n[0]) && Enum.TryParse(n, true, out KeyCode k)) return k;
            throw new ArgumentException("Input Key named: " + name + " is unknown");
        }

        internal static void EndFrame() => pressed.Clear();

        internal static void Reset()
        {
            pressed.Clear();
            mouse.Clear();
            touchList = new Touch[0];
        }
    }

    public enum CursorLockMode { None, Locked, Confined }

    /// <summary>State only: nothing is drawn.</summary>
    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }
}
