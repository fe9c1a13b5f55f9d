// Stand-in for Unity's time, input, screen and GUI (Time, Input, KeyCode, Screen, GUI, GUIStyle, TextAnchor, GUIUtility,
// GUIText, Application, PlayerPrefs, Debug). What OnGUI draws is kept for the host to read; nothing is shown.
// Written here from the game's calls; not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; } = 0.02f;
    }

    public enum KeyCode { None, W, A, S, D, Q, E, R, Y, N, Tab, Escape, Space, UpArrow, DownArrow, LeftArrow, RightArrow, LeftShift, LeftControl, RightControl }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool mouseHeld, mouseDown, mouseUp;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool anyKey => held.Count > 0 || mouseHeld;
        public static bool anyKeyDown => down.Count > 0 || mouseDown;
        public static Vector3 mousePosition { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 1024 by 768 here, while Unity reports the real window size, so GUI
        /// rects and viewport maths always use these numbers.
        /// </summary>
        public static int width => 1024;
        public static int height => 768;
        public static bool lockCursor { get; set; }
        public static bool showCursor { get; set; }
    }

    public enum TextAnchor { MiddleLeft, MiddleCenter }

    [Serializable]
    public class GUIStyle
    {
        public TextAnchor alignment;
        /// <summary>
        /// The style name is ignored and a default style is returned, while Unity looks the name up
        /// in the current GUI skin.
        /// </summary>
        public static implicit operator GUIStyle(string name) => new GUIStyle();
    }

    // One thing that OnGUI drew this frame.
    public class GuiItem
    {
        public string kind, text;
        public Rect rect;
        public Texture texture;
        public Color color;
        public float angle;
        public Vector2 pivot;
    }

    public static class GUI
    {
        public static Color color = Color.white;
        // The turn that GUIUtility.RotateAroundPivot gives what is drawn after it in this OnGUI call.
        internal static float angle;
        internal static Vector2 pivot;

        static void Draw(string kind, Rect r, string text, Texture tex) =>
            Host.gui.Add(new GuiItem { kind = kind, rect = r, text = text, texture = tex, color = color, angle = angle, pivot = pivot });

        public static void Label(Rect r, string text) => Draw("Label", r, text, null);
        public static void Label(Rect r, string text, GUIStyle style) => Draw("Label", r, text, null);
        public static void Label(Rect r, Texture image, GUIStyle style) => Draw("Label", r, null, image);
        public static void Box(Rect r, string text, GUIStyle style) => Draw("Box", r, text, null);
        public static void Box(Rect r, Texture image) => Draw("Box", r, null, image);
        public static void Box(Rect r, Texture image, GUIStyle style) => Draw("Box", r, null, image);
        public static void DrawTexture(Rect r, Texture image) => Draw("DrawTexture", r, null, image);

        static Vector2 Mouse => new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);

        public static bool Button(Rect r, string text, GUIStyle style)
        {
            Draw("Button", r, text, null);
            return Input.mouseDown && r.Contains(Mouse);
        }

        public static float HorizontalSlider(Rect r, float value, float leftValue, float rightValue)
        {
            if (Input.mouseHeld && r.Contains(Mouse))
                value = leftValue + (Mouse.x - r.x) / r.width * (rightValue - leftValue);
            Draw("Slider", r, value.ToString("0.00"), null);
            return value;
        }
    }

    public static class GUIUtility
    {
        public static void RotateAroundPivot(float angle, Vector2 pivotPoint) => (GUI.angle, GUI.pivot) = (angle, pivotPoint);
    }

    public class GUIText : Behaviour
    {
        public string text;
        public Material material = new Material();
    }

    public static class Application
    {
        public static void LoadLevel(string name) => Host.pendingLevel = name;
        public static void Quit() => Host.quit = true;
    }

    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static void SetInt(string key, int value) => values[key] = value;
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static float GetFloat(string key) => GetFloat(key, 0);
        public static float GetFloat(string key, float defaultValue) => values.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
    }

    public static class Debug
    {
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }
}
