// Stand-in for the engine's immediate GUI: no layout or drawing; each frame's text is kept as the screen,
// and the host can type into the field after a label and click a button by its caption.
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    public static class GUI
    {
        public delegate void WindowFunction(int id);

        public static readonly List<string> screen = new List<string>();
        public static readonly Dictionary<string, string> typing = new Dictionary<string, string>();
        public static string clicking;
        internal static string lastLabel;
        static readonly GUISkin defaultSkin = new GUISkin();
        static GUISkin current;

        public static GUISkin skin
        {
            get { return current ?? defaultSkin; }
            set { current = value; }
        }

        internal static void Show(string text)
        {
            text = Regex.Replace(text, "<[^>]*>", "");
            if (text != string.Empty) screen.Add(text);
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
        {
            Show(text);
            func(id);
            return clientRect;
        }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            Show(text);
        }

        public static void Label(Rect position, string text, GUIStyle style = null)
        {
            Show(text);
        }
    }

    public static class GUILayout
    {
        public static void BeginVertical() { }
        public static void EndVertical() { }
        public static void BeginHorizontal() { }
        public static void EndHorizontal() { }
        public static void FlexibleSpace() { }
        public static void Space(float pixels) { }

        public static void Box(string text, GUIStyle style = null)
        {
            GUI.Show(text);
        }

        public static void Label(string text, params GUILayoutOption[] options)
        {
            GUI.lastLabel = text;
            GUI.Show(text);
        }

        public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
        {
            // maxLength is ignored here, while Unity cuts the text to that length.
            if (GUI.lastLabel != null && GUI.typing.Remove(GUI.lastLabel, out string typed)) text = typed;
            GUI.Show(text);
            return text;
        }

        public static bool Button(string text, params GUILayoutOption[] options)
        {
            GUI.Show(text);
            if (text != GUI.clicking) return false;
            GUI.clicking = null;
            return true;
        }

        public static GUILayoutOption Width(float width)
        {
            return new GUILayoutOption();
        }

        public static GUILayoutOption Height(float height)
        {
            return new GUILayoutOption();
        }
    }

    public class GUILayoutOption
    {
    }

    public enum TextAnchor
    {
        UpperCenter
    }

    public class GUIStyle
    {
        public int fontSize;
        public TextAnchor alignment;
    }

    public class GUISkin
    {
        public GUIStyle textField = new GUIStyle();
        public GUIStyle textArea = new GUIStyle();
        public GUIStyle button = new GUIStyle();
        public GUIStyle label = new GUIStyle();

        public GUIStyle GetStyle(string styleName)
        {
            // Only "label" finds a style here; Unity's skin also answers built-in names such as
            // "button" and "textfield".
            return styleName.ToLowerInvariant() == "label" ? label : null;
        }
    }

    public struct Rect
    {
        /// <summary>
        /// The coordinates are discarded, while Unity's Rect keeps x, y, width and height.
        /// </summary>
        public Rect(float x, float y, float width, float height)
        {
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed sizes, while Unity reports the real screen or window size.
        /// </summary>
        public const int width = 800;
        public const int height = 600;
    }

    public static class Mathf
    {
        public static int RoundToInt(float f)
        {
            return (int)System.Math.Round(f);
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }
}
