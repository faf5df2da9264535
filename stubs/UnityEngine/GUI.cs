// Stand-in for Unity's immediate-mode GUI: GUI, GUILayout, GUIStyle, GUISkin, GUIContent, TextEditor, RectOffset (no engine; see README).
// Nothing is drawn and no input arrives, so buttons are never pressed and toggles keep the value they are given.
namespace UnityEngine
{
    public class RectOffset
    {
        public RectOffset()
        {
        }

        public RectOffset(int left, int right, int top, int bottom)
        {
            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
        }

        public int left { get; set; }
        public int right { get; set; }
        public int top { get; set; }
        public int bottom { get; set; }
    }

    public sealed class GUIContent
    {
        public GUIContent()
        {
            text = "";
        }

        public GUIContent(string text)
        {
            this.text = text;
        }

        public string text { get; set; }
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; }
    }

    public sealed class GUIStyle
    {
        public GUIStyle()
        {
            normal = new GUIStyleState();
            hover = new GUIStyleState();
            active = new GUIStyleState();
            focused = new GUIStyleState();
            onNormal = new GUIStyleState();
            onHover = new GUIStyleState();
            onActive = new GUIStyleState();
            onFocused = new GUIStyleState();
        }

        /// <summary>
        /// Only the normal text colour, font size and style, word wrap, fixed size and stretch
        /// flags are copied here. Unity's copy constructor copies the whole style, including
        /// backgrounds and the hover, active, focused and "on" states.
        /// </summary>
        public GUIStyle(GUIStyle other) : this()
        {
            if (other != null)
            {
                normal.textColor = other.normal.textColor;
                fontSize = other.fontSize;
                fontStyle = other.fontStyle;
                wordWrap = other.wordWrap;
                fixedWidth = other.fixedWidth;
                fixedHeight = other.fixedHeight;
                stretchWidth = other.stretchWidth;
                stretchHeight = other.stretchHeight;
            }
        }

        public GUIStyleState normal { get; set; }
        public GUIStyleState hover { get; set; }
        public GUIStyleState active { get; set; }
        public GUIStyleState focused { get; set; }
        public GUIStyleState onNormal { get; set; }
        public GUIStyleState onHover { get; set; }
        public GUIStyleState onActive { get; set; }
        public GUIStyleState onFocused { get; set; }
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public bool wordWrap { get; set; }
        public float fixedWidth { get; set; }
        public float fixedHeight { get; set; }
        public bool stretchWidth { get; set; }
        public bool stretchHeight { get; set; }
    }

    public sealed class GUISkin : ScriptableObject
    {
        public GUIStyle box { get; set; } = new GUIStyle();
        public GUIStyle button { get; set; } = new GUIStyle();
        public GUIStyle label { get; set; } = new GUIStyle();
        public GUIStyle toggle { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle horizontalScrollbarThumb { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbar { get; set; } = new GUIStyle();
        public GUIStyle verticalScrollbarThumb { get; set; } = new GUIStyle();
    }

    public sealed class GUILayoutOption
    {
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; } = "";
    }

    public sealed class TextEditor
    {
        int start, end;

        public GUIContent content { get; set; } = new GUIContent();

        public void SelectAll()
        {
            start = 0;
            end = content.text.Length;
        }

        public void Copy()
        {
            if (end > start)
            {
                GUIUtility.systemCopyBuffer = content.text.Substring(start, end - start);
            }
        }
    }

    public static class GUI
    {
        public static GUISkin skin { get; set; } = new GUISkin();
        public static bool changed { get; set; }

        public static void Box(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
        public static bool Button(Rect position, string text, GUIStyle style) { return false; }
    }

    public static class GUILayout
    {
        static readonly GUILayoutOption option = new GUILayoutOption();

        public static void BeginArea(Rect screenRect) { }
        public static void EndArea() { }
        public static void BeginHorizontal(params GUILayoutOption[] options) { }
        public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndHorizontal() { }
        public static void BeginVertical(params GUILayoutOption[] options) { }
        public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
        public static void EndVertical() { }
        /// <summary>
        /// The scroll position comes back exactly as given. In Unity the return value is the
        /// position after any scrolling done this frame.
        /// </summary>
        public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
        public static void EndScrollView() { }
        public static void Label(string text, params GUILayoutOption[] options) { }
        public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { }
        public static bool Button(string text, params GUILayoutOption[] options) { return false; }
        public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return false; }
        public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return value; }
        /// <summary>
        /// Each of these layout options returns the same shared object and ignores its argument, so
        /// they change no layout here. Unity returns a new option that holds the given width,
        /// height or expand flag.
        /// </summary>
        public static GUILayoutOption ExpandWidth(bool expand) { return option; }
        public static GUILayoutOption ExpandHeight(bool expand) { return option; }
        public static GUILayoutOption MinWidth(float minWidth) { return option; }
        public static GUILayoutOption MaxWidth(float maxWidth) { return option; }
        public static GUILayoutOption MinHeight(float minHeight) { return option; }
    }
}

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal, Bold, Italic, BoldAndItalic
    }

    public enum TextAnchor
    {
        UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
    }

    public enum HorizontalWrapMode
    {
        Wrap, Overflow
    }

    public enum VerticalWrapMode
    {
        Truncate, Overflow
    }

    public sealed class TextGenerator
    {
        /// <summary>
        /// This does nothing here. Unity's Invalidate clears the generator's cached text layout.
        /// </summary>
        public void Invalidate()
        {
        }
    }
}
