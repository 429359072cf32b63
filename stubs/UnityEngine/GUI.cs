// Stand-in for the Unity engine (UnityEngine): immediate-mode GUI (GUI, GUIStyle, GUIContent). Nothing is
// drawn: labels are kept for the host to read, buttons answer true once after the host clicks them by text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        static readonly HashSet<string> s_clicks = new HashSet<string>();
        /// <summary>Texts shown by GUI calls (newest last), for the host to read.</summary>
        public static readonly List<string> Shown = new List<string>();
        /// <summary>Host: the next GUI.Button with this text answers true.</summary>
        public static void Click(string text) { s_clicks.Add(text); }

        public static Color color { get; set; } = Color.white;
        public static string tooltip { get; set; } = "";

        static void Show(string text) { if (!string.IsNullOrEmpty(text)) { Shown.Add(text); if (Shown.Count > 1000) Shown.RemoveAt(0); } }
        public static void Label(Rect position, string text) { Show(text); }
        public static void Label(Rect position, string text, GUIStyle style) { Show(text); }
        public static void Label(Rect position, GUIContent content) { Show(content == null ? null : content.text); }
        public static void Label(Rect position, GUIContent content, GUIStyle style) { Show(content == null ? null : content.text); }
        public static void Label(Rect position, Texture image) { }
    }

    public sealed class GUIStyleState
    {
        public Texture2D background { get; set; }
    }

    public sealed class GUIContent
    {
        public static readonly GUIContent none = new GUIContent("");
        public GUIContent() { text = ""; }
        public GUIContent(string text) { this.text = text; }
        public string text { get; set; }
        public string tooltip { get; set; } = "";
    }

    public sealed class GUIStyle
    {
        public GUIStyle() { }
        public static GUIStyle none { get { return new GUIStyle(); } }
        public string name { get; set; } = "";
        public int fontSize { get; set; }
        public FontStyle fontStyle { get; set; }
        public TextAnchor alignment { get; set; }
        public GUIStyleState normal { get; } = new GUIStyleState();
    }
}
