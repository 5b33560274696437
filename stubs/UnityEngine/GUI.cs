// A stand-in for the Unity engine, not the engine: the immediate-mode GUI records each frame what
// is drawn, for the host and the tests to read; buttons answer the host's mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public struct Drawing
    {
        public string Kind;
        public Rect Rect;
        public string Text;
        public Texture Image;
        public GUIStyle Style;

        public override string ToString()
        {
            return Kind + " " + Rect + " " + (Image != null ? Image.name : Text);
        }
    }

    public static class GUI
    {
        public static List<Drawing> Drawn = new List<Drawing>();

        static void Record(string kind, Rect position, string text, Texture image, GUIStyle style)
        {
            Drawn.Add(new Drawing { Kind = kind, Rect = position, Text = text, Image = image, Style = style });
        }

        // Only the repaint pass answers the mouse, so a click counts once a frame.
        static bool Pressed(Rect position, Vector2? mouse)
        {
            return Event.current.type == EventType.Repaint && mouse.HasValue && position.Contains(mouse.Value);
        }

        public static void DrawTexture(Rect position, Texture image)
        {
            Record("DrawTexture", position, null, image, null);
        }

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
        {
            // The scale mode and alpha blending are ignored here, whereas Unity fits and blends
            // the texture as asked.
            DrawTexture(position, image);
        }

        public static void Label(Rect position, string text, GUIStyle style)
        {
            Record("Label", position, text, null, style);
        }

        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            Record("Button", position, null, image, style);
            // Unity's button returns true while handling the mouse event itself; this stub answers
            // only in the repaint pass.
            return Pressed(position, Host.Click);
        }

        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Record("Button", position, text, null, style);
            return Pressed(position, Host.Click);
        }

        public static bool RepeatButton(Rect position, Texture image, GUIStyle style)
        {
            Record("RepeatButton", position, null, image, style);
            return Pressed(position, Host.Hold);
        }
    }

    public enum EventType { Layout, Repaint }

    public class Event
    {
        public static Event current = new Event();
        public EventType type = EventType.Repaint;
    }

    public enum ScaleMode { StretchToFill }

    public enum FontStyle { Normal, Bold }

    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;

        public GUIStyle()
        {
        }

        public GUIStyle(GUIStyle other)
        {
            normal.textColor = other.normal.textColor;
            font = other.font;
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        int width;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            this.width = width;
            pixels = new Color[width * height];
        }

        public void SetPixels(Color[] colors)
        {
            colors.CopyTo(pixels, 0);
        }

        public void SetPixel(int x, int y, Color color)
        {
            pixels[y * width + x] = color;
        }

        public Color GetPixel(int x, int y)
        {
            return pixels[y * width + x];
        }

        /// <summary>
        /// This does nothing here; in Unity, Apply uploads changed pixels to the graphics card.
        /// </summary>
        public void Apply()
        {
        }
    }
}
