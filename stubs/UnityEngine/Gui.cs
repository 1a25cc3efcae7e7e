// Stand-in for the Unity engine: the IMGUI calls. Nothing is drawn: each call adds an item to the
// frame's draw list, which the host can print and click.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum EventType { MouseDown, MouseUp, KeyDown, Repaint, Layout }

    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Layout;
        public KeyCode keyCode;
        public bool shift, control, alt, command;
        public Vector2 mousePosition;
    }

    public enum KeyCode { None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z, Escape, Space, Return }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class RectOffset
    {
        public int left, right, top, bottom;
        public RectOffset() { }
        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }
    }

    public class GUIStyleState
    {
        public Color textColor = Color.black;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public static GUIStyle none => new GUIStyle();
        public int fontSize;
        public TextAnchor alignment;
        public GUIStyleState normal = new GUIStyleState();
        public RectOffset padding = new RectOffset();
    }

    public class GUISettings
    {
        public Color cursorColor, selectionColor;
        public bool doubleClickSelectsWord;
        public float cursorFlashSpeed;
    }

    public class GUISkin : ScriptableObject
    {
        public Font font;
        public GUISettings settings = new GUISettings();
        public GUIStyle label = new GUIStyle(), box = new GUIStyle();
    }

    // The text field that has the keyboard: the last one typed into, until a click; 0 for none.
    public static class GUIUtility
    {
        public static int keyboardControl;
    }

    // One drawn item: its kind, place, text (or texture name), whether it was enabled, and a text field's number.
    public record DrawItem(string Kind, Rect Rect, string Text, bool Enabled, int Field);

    public static class GUI
    {
        public static GUISkin skin = new GUISkin();
        public static Color color = Color.white;
        public static bool enabled = true;
        internal static List<DrawItem> items = new List<DrawItem>();
        internal static readonly Dictionary<int, string> typed = new Dictionary<int, string>();
        static int fields;

        internal static void BeginPass()
        {
            items = new List<DrawItem>();
            fields = 0;
            enabled = true;
            color = Color.white;
        }

        static void Add(string kind, Rect rect, string text, int field = 0) => items.Add(new DrawItem(kind, rect, text, enabled, field));

        // A button answers true to a mouse release inside it while the GUI is enabled.
        static bool Clicked(Rect rect) =>
            enabled && Event.current.type == EventType.MouseUp && rect.Contains(Event.current.mousePosition);

        // Field N in draw order returns once the text the host typed into it.
        static string Field(string kind, Rect rect, string text)
        {
            int n = ++fields;
            if (enabled && typed.Remove(n, out var t)) (text, GUIUtility.keyboardControl) = (t, n);
            Add(kind, rect, kind == "password" ? new string('*', (text ?? "").Length) : text, n);
            return text;
        }

        public static void Box(Rect position, string text) => Add("box", position, text);
        public static void Box(Rect position, Texture image) => Add("box", position, image?.name);
        public static void Label(Rect position, string text, GUIStyle style = null) => Add("label", position, text);
        public static void DrawTexture(Rect position, Texture image) => Add("texture", position, image?.name);

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Add("button", position, text);
            return Clicked(position);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Add("button", position, image?.name);
            return Clicked(position);
        }

        public static string TextField(Rect position, string text) => Field("field", position, text);
        public static string PasswordField(Rect position, string password, char maskChar) => Field("password", position, password);

        public static string TextArea(Rect position, string text, GUIStyle style)
        {
            Add("area", position, text);
            return text;
        }

        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) => scrollPosition;
        public static void EndScrollView() { }
    }
}
