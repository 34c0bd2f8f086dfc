// Stand-in for the Unity engine's Input: keys, mouse buttons and touches that the player (or a test) feeds with the Set methods; GetKeyDown and the like compare with the frame before
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>(), s_prevKeys = new HashSet<KeyCode>();
        static readonly bool[] s_mouse = new bool[3], s_prevMouse = new bool[3];
        static Touch[] s_touches = new Touch[0];
        static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static bool multiTouchEnabled { get; set; } = true;
        public static int touchCount { get { return s_touches.Length; } }
        public static Touch[] touches { get { return (Touch[])s_touches.Clone(); } }
        public static Touch GetTouch(int index) { return s_touches[index]; }
        public static bool anyKey { get { return s_keys.Count > 0 || s_mouse[0] || s_mouse[1] || s_mouse[2]; } }

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) s_keys.Add(key); else s_keys.Remove(key);
            // Mouse0-Mouse2 are the mouse buttons
            if (key >= KeyCode.Mouse0 && key <= KeyCode.Mouse2) s_mouse[key - KeyCode.Mouse0] = down;
        }
        public static void SetMouseButton(int button, bool down) { s_mouse[button] = down; }
        public static void SetTouches(params Touch[] touches) { s_touches = touches ?? new Touch[0]; }
        public static void SetAxis(string axisName, float value) { s_axes[axisName] = value; }

        public static bool GetKey(KeyCode key) { return s_keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key) && !s_prevKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !s_keys.Contains(key) && s_prevKeys.Contains(key); }
        public static bool GetKey(string name) { return GetKey(ToKey(name)); }
        public static bool GetKeyDown(string name) { return GetKeyDown(ToKey(name)); }
        public static bool GetKeyUp(string name) { return GetKeyUp(ToKey(name)); }
        static KeyCode ToKey(string name)
        {
            KeyCode k;
            // A name that is no KeyCode gives KeyCode.None, so lookups return false, unlike Unity,
            // which throws for an unknown key name.
            return Enum.TryParse(name.Replace(" ", ""), true, out k) ? k : KeyCode.None;
        }
        public static bool GetMouseButton(int button) { return s_mouse[button]; }
        public static bool GetMouseButtonDown(int button) { return s_mouse[button] && !s_prevMouse[button]; }
        public static bool GetMouseButtonUp(int button) { return !s_mouse[button] && s_prevMouse[button]; }
        /// <summary>
        /// An unset axis gives 0 here, while Unity throws for an axis not set up.
        /// </summary>
        public static float GetAxis(string axisName) { float v; return s_axes.TryGetValue(axisName, out v) ? v : 0f; }
        public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
        /// <summary>
        /// Only Fire1 and Fire2 are known, as mouse buttons 0 and 1; other names give false, where
        /// Unity throws for an undefined button.
        /// </summary>
        public static bool GetButton(string buttonName) { return buttonName == "Fire1" ? s_mouse[0] : buttonName == "Fire2" ? s_mouse[1] : false; }
        public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" ? GetMouseButtonDown(0) : buttonName == "Fire2" ? GetMouseButtonDown(1) : false; }
        public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" ? GetMouseButtonUp(0) : buttonName == "Fire2" ? GetMouseButtonUp(1) : false; }

        /// <summary>Called by FrameLoop at the end of a frame: this frame's state becomes the one before.</summary>
        internal static void EndFrame()
        {
            s_prevKeys.Clear();
            s_prevKeys.UnionWith(s_keys);
            Array.Copy(s_mouse, s_prevMouse, 3);
        }
    }
}
