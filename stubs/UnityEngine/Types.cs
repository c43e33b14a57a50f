// A stand-in for the game engine (UnityEngine): the value types, assets, camera, canvas, UI
// components and pointer events that the scripts in src/ and the start use. Nothing is drawn.
using System;

namespace UnityEngine {
    public struct Vector2 {
        public float x;
        public float y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Quaternion {
        public Vector3 eulerAngles;
        public static Quaternion Euler(Vector3 euler) { return new Quaternion { eulerAngles = euler }; }
        public static Quaternion identity { get { return new Quaternion(); } }
    }

    public struct Color {
        public float r;
        public float g;
        public float b;
        public float a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color black { get { return new Color(0, 0, 0); } }
        public static Color white { get { return new Color(1, 1, 1); } }
    }

    /// <summary>
    /// Bold is the first member here, so an unset fontStyle reads as Bold; Unity's FontStyle starts
    /// with Normal.
    /// </summary>
    public enum FontStyle { Bold, Italic }
    public enum TextAnchor { MiddleCenter }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute {
        /// <summary>
        /// The header text is discarded in this stub; Unity keeps it in the attribute's header
        /// field to show in the Inspector.
        /// </summary>
        public HeaderAttribute(string header) { }
    }

    public class Sprite : Object { }
    public class Font : Object { }
    public class CanvasRenderer : Component { }

    public class Camera : Component {
        public Color backgroundColor;
    }

    /// <summary>A screen-space overlay: its transform sits at the centre of the screen.</summary>
    public class Canvas : Component {
        void Awake() {
            transform.position = new Vector2(Screen.width / 2, Screen.height / 2);
        }
    }
}

namespace UnityEngine.UI {
    public class Graphic : Component {
        public Color color = new Color(1f, 1f, 1f);
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Image : Graphic {
        public Sprite sprite;
    }

    public class Text : Graphic {
        public string text;
        public Font font;
        public int fontSize;
        public FontStyle fontStyle;
        public TextAnchor alignment;
    }
}

namespace UnityEngine.EventSystems {
    public class PointerEventData { }

    public interface IPointerClickHandler {
        void OnPointerClick(PointerEventData eventData);
    }
}
