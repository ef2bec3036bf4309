// Stand-in for Unity's input and the on-screen Joystick control: the host sets what is pressed for
// the coming frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None, Backspace, Tab, Return, Escape, Space,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow, DownArrow, RightArrow, LeftArrow, Mouse0
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        static Touch[] pendingTouches = new Touch[0], touches = new Touch[0];
        static bool mouseHeld, mouseWasHeld, mouseDown, mouseUp;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>Host side: the key is down, and held, for the coming frame.</summary>
        public static void PressKey(KeyCode key) { pending.Add(key); }

        /// <summary>Host side: where the mouse is and whether its left button is held, until changed.</summary>
        public static void SetMouse(Vector3 position, bool held) { mousePosition = position; mouseHeld = held; }

        /// <summary>Host side: the touches of the coming frame.</summary>
        public static void SetTouches(params Touch[] frameTouches) { pendingTouches = frameTouches; }

        internal static void NewFrame()
        {
            down.Clear();
            down.UnionWith(pending);
            pending.Clear();
            touches = pendingTouches;
            pendingTouches = new Touch[0];
            mouseDown = mouseHeld && !mouseWasHeld;
            mouseUp = !mouseHeld && mouseWasHeld;
            mouseWasHeld = mouseHeld;
        }

        internal static void Reset()
        {
            pending.Clear(); down.Clear();
            pendingTouches = touches = new Touch[0];
            mouseHeld = mouseWasHeld = mouseDown = mouseUp = false;
            mousePosition = Vector3.zero;
        }

        public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && down.Contains(key); }

        public static bool GetKey(KeyCode key) { return GetKeyDown(key); }

        /// <summary>The input manager's default buttons: "Jump" is Space, "Submit" Return, "Cancel" Escape.</summary>
        public static bool GetButton(string buttonName)
        {
            switch (buttonName)
            {
                case "Jump": return GetKey(KeyCode.Space);
                case "Submit": return GetKey(KeyCode.Return);
                case "Cancel": return GetKey(KeyCode.Escape);
                default: Debug.LogError($"Input Button {buttonName} is not setup."); return false;
            }
        }

        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }

        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }
}

/// <summary>Stand-in for the on-screen joystick control: it reports the stick the host holds.</summary>
public class Joystick : UnityEngine.MonoBehaviour
{
    static UnityEngine.Vector2 held;

    /// <summary>Host side: holds the stick at x, y (each -1..1) until changed.</summary>
    public static void Hold(float x, float y) { held = new UnityEngine.Vector2(x, y); }

    public float Horizontal { get { return held.x; } }

    public float Vertical { get { return held.y; } }
}
