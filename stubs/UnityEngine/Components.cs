// Stand-in for the Unity engine (not the engine itself): the components, assets, input and GUI that
// the game's scripts call. Nothing is drawn or played: GUI calls are recorded for the host's text
// screen, and sound is silent.
using System.Collections.Generic;

namespace UnityEngine {

    public class Material {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Renderer : Component {
        public Material material = new Material();

        // Each copy gets a material of its own.
        internal override Component CloneFor(GameObject copy) {
            Renderer r = (Renderer)base.CloneFor(copy);
            r.material = new Material { color = material.color };
            return r;
        }
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
    }

    public class Collider2D : Component {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D {
        public Vector2 size = new Vector2(1, 1);
    }

    public class AudioSource : Behaviour {
        private float m_volume = 1.0f;
        public float volume { get { return m_volume; } set { m_volume = Mathf.Clamp01(value); } }
        public void Play() { }
        public void Stop() { }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Animator : Behaviour {
    }

    public class AudioClip : Object {
        public AudioClip(string name) { this.name = name; }
    }

    public class Sprite : Object {
        public Sprite(string name) { this.name = name; }
    }

    public class Texture2D : Object {
        public Texture2D(string name) { this.name = name; }
    }

    public class TextAsset : Object {
        public readonly string text;
        public TextAsset(string text) { this.text = text; }
    }

    public class GUIStyle {
    }

    public class GUIText : Behaviour {
        public string text;
    }

    // An 800x600 screen that shows 50 pixels a world unit, centred on the origin.
    public class Camera : Behaviour {
        public static Camera main {
            get {
                foreach (GameObject o in GameObject.FindGameObjectsWithTag("MainCamera")) return o.GetComponent<Camera>();
                return null;
            }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            return new Vector3((position.x - Screen.width / 2) / 50, (position.y - Screen.height / 2) / 50, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            return new Vector3(Screen.width / 2 + position.x * 50, Screen.height / 2 + position.y * 50, position.z);
        }
    }

    public static class Input {
        public static Vector3 mousePosition;
    }

    // GUI coordinates run down from the top of the screen.
    public class Event {
        public static readonly Event current = new Event();
        public Vector2 mousePosition { get { return new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y); } }
    }

    public static class Screen {
        public const int width = 800;
        public const int height = 600;
        public static bool showCursor = true;
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor {
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode) { }
    }

    // What the last frame drew, one line an item.
    public static class GUI {
        public static readonly List<string> drawn = new List<string>();

        public static void Box(Rect position, string text, GUIStyle style) {
            drawn.Add("box \"" + text + "\"");
        }

        public static void DrawTexture(Rect position, Texture2D image) {
            drawn.Add("texture " + image.name + " at (" + position.x + ", " + position.y + ")");
        }
    }
}
