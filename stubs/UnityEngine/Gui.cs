// Stand-in of the Unity engine (UnityEngine): GUI and Input. Nothing is drawn: what OnGUI draws is
// kept for the example to print, and the example (or a test) sets the clicks, keys, mouse and touches.
// Only the members called; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin
    {
        public GUIStyle label = new GUIStyle();
    }

    public static class GUI
    {
        public class Drawn
        {
            public string kind;
            public string text;
            public bool enabled;
        }

        public static bool enabled = true;
        public static Color color = Color.white;
        public static GUISkin skin = new GUISkin();

        // What OnGUI drew in the last frame, and the caption (or texture name) to click in the next one.
        public static List<Drawn> drawn = new List<Drawn>();
        public static string click;
        static List<Drawn> drawing = new List<Drawn>();

        internal static void Begin()
        {
            drawing = new List<Drawn>();
            enabled = true;
        }

        internal static void End()
        {
            drawn = drawing;
            click = null;
        }

        static bool Draw(string kind, string text)
        {
            Drawn d = new Drawn();
            d.kind = kind;
            d.text = text;
            d.enabled = enabled;
            drawing.Add(d);
            // A button reports a click only when its caption or texture name equals GUI.click, set
            // by a test, unlike Unity, which reads the mouse or touches; the first match uses up
            // the click.
            if (!enabled || text == null || text != click) return false;
            click = null;
            return true;
        }

        public static void Label(Rect position, string text) { Draw("Label", text); }
        public static void Box(Rect position, string text) { Draw("Box", text); }
        public static void DrawTexture(Rect position, Texture image) { Draw("Texture", image == null ? null : image.name); }
        public static bool Button(Rect position, string text) { return Draw("Button", text); }
        public static bool RepeatButton(Rect position, Texture image) { return Draw("Button", image == null ? null : image.name); }
    }

    public enum KeyCode
    {
        Escape,
        Space,
        A,
        D,
        E,
        Q,
        S,
        W,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5,
        Alpha6,
        UpArrow,
        DownArrow,
        LeftArrow,
        RightArrow
    }

    public enum TouchPhase
    {
        Began,
        Moved
    }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        // Set by the example or a test: the keys and mouse buttons held in this frame, and so on.
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool mouseHeld;
        public static Vector3 mousePosition;
        public static Vector3 acceleration;
        public static Touch[] touches = new Touch[0];
        static HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static bool mouseHeldBefore;

        internal static void Reset()
        {
            held.Clear();
            heldBefore.Clear();
            mouseHeld = mouseHeldBefore = false;
            touches = new Touch[0];
            acceleration = Vector3.zero;
            GUI.click = null;
        }

        internal static void EndFrame()
        {
            heldBefore = new HashSet<KeyCode>(held);
            mouseHeldBefore = mouseHeld;
        }

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return held.Contains(key) && !heldBefore.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !held.Contains(key) && heldBefore.Contains(key); }

        public static float GetAxis(string axisName)
        {
            // Keys give -1, 0 or 1 at once, without Unity's smoothing; any axis name but
            // Horizontal reads W, S and the up and down arrows.
            if (axisName == "Horizontal") return Pair(KeyCode.D, KeyCode.RightArrow) - Pair(KeyCode.A, KeyCode.LeftArrow);
            return Pair(KeyCode.W, KeyCode.UpArrow) - Pair(KeyCode.S, KeyCode.DownArrow);
        }

        static float Pair(KeyCode a, KeyCode b) { return GetKey(a) || GetKey(b) ? 1 : 0; }

        /// <summary>
        /// The button number is ignored: every button reads the one mouseHeld flag, unlike Unity.
        /// </summary>
        public static bool GetMouseButton(int button) { return mouseHeld; }
        public static bool GetMouseButtonDown(int button) { return mouseHeld && !mouseHeldBefore; }
        public static bool GetMouseButtonUp(int button) { return !mouseHeld && mouseHeldBefore; }

        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
    }
}
