// Stand-in for Unity's Input, Time and Screen: the host sets keys, mouse, axes and touches between
// frames; "down" and "up" states last for the frame that follows.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum KeyCode
    {
        None,
        A,
        D,
        E,
        L,
        O,
        P,
        S,
        V,
        W,
        Alpha1,
        Alpha2,
        Space,
        Escape,
        Home
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public int fingerId { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
        public TouchPhase phase { get; internal set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] buttonHeld = new bool[3], buttonDown = new bool[3], buttonUp = new bool[3];
        static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; internal set; }

        internal static void Reset()
        {
            held.Clear();
            down.Clear();
            up.Clear();
            Array.Clear(buttonHeld, 0, 3);
            Array.Clear(buttonDown, 0, 3);
            Array.Clear(buttonUp, 0, 3);
            touchList.Clear();
            axes.Clear();
            mousePosition = Vector3.zero;
        }

        internal static void Press(KeyCode key)
        {
            if (held.Add(key))
                down.Add(key);
        }

        internal static void Release(KeyCode key)
        {
            if (held.Remove(key))
                up.Add(key);
        }

        internal static void PressButton(int button)
        {
            buttonDown[button] = !buttonHeld[button];
            buttonHeld[button] = true;
        }

        internal static void ReleaseButton(int button)
        {
            buttonUp[button] = buttonHeld[button];
            buttonHeld[button] = false;
        }

        internal static void SetTouch(int fingerId, Vector2? position, TouchPhase phase)
        {
            int i = touchList.FindIndex(t => t.fingerId == fingerId);
            var touch = i >= 0 ? touchList[i] : new Touch { fingerId = fingerId };
            var to = position ?? touch.position;
            touch.deltaPosition = i >= 0 ? to - touch.position : Vector2.zero;
            touch.position = to;
            touch.phase = phase;
            if (i >= 0)
                touchList[i] = touch;
            else
                touchList.Add(touch);
            // The player moves the mouse with the first touch.
            if (touchList[0].fingerId == fingerId)
                mousePosition = to;
        }

        /// <summary>Clears this frame's down and up states; ended touches go, the others rest.</summary>
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            Array.Clear(buttonDown, 0, 3);
            Array.Clear(buttonUp, 0, 3);
            touchList.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
            for (int i = 0; i < touchList.Count; i++)
                touchList[i] = new Touch { fingerId = touchList[i].fingerId, position = touchList[i].position, phase = TouchPhase.Stationary };
            foreach (var name in new[] { "Mouse X", "Mouse Y", "Mouse ScrollWheel" })
                axes.Remove(name);
        }

        static KeyCode Code(string name)
        {
            if (name.Length == 1 && char.IsDigit(name[0]))
                name = "Alpha" + name;
            return Enum.TryParse(name, true, out KeyCode key) ? key : KeyCode.None;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        /// <summary>
        /// An unknown key name gives false here by way of KeyCode.None, where Unity throws an
        /// ArgumentException.
        /// </summary>
        public static bool GetKey(string name) => GetKey(Code(name));
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyDown(string name) => GetKeyDown(Code(name));

        public static bool GetMouseButton(int button) => buttonHeld[button];
        public static bool GetMouseButtonDown(int button) => buttonDown[button];
        public static bool GetMouseButtonUp(int button) => buttonUp[button];

        /// <summary>
        /// Only mouse button 0 counts as Fire1 and only Space as Jump; Unity's default settings
        /// also bind left Ctrl to Fire1, and a button name with no setup throws there but gives
        /// false here.
        /// </summary>
        public static bool GetButton(string name) => name == "Fire1" ? buttonHeld[0] : name == "Jump" && GetKey(KeyCode.Space);
        public static bool GetButtonDown(string name) => name == "Fire1" ? buttonDown[0] : name == "Jump" && GetKeyDown(KeyCode.Space);
        public static bool GetButtonUp(string name) => name == "Fire1" ? buttonUp[0] : name == "Jump" && up.Contains(KeyCode.Space);

        /// <summary>Horizontal and Vertical come from A/D and W/S; the mouse axes are what the host set for this frame.</summary>
        public static float GetAxis(string name)
        {
            // The result jumps straight to -1, 0 or 1 with no smoothing and no arrow keys, and an
            // unknown axis gives 0, where Unity throws.
            if (name == "Horizontal")
                return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
            if (name == "Vertical")
                return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
            return axes.TryGetValue(name, out var value) ? value : 0;
        }

        public static float GetAxisRaw(string name) => GetAxis(name);

        public static Touch[] touches => touchList.ToArray();
        public static int touchCount => touchList.Count;
        public static Touch GetTouch(int index) => touchList[index];
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        /// <summary>
        /// A plain field that nothing here reads, so it does not scale Time.deltaTime as Unity's
        /// does.
        /// </summary>
        public static float timeScale = 1;
    }

    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
