// Stand-in for the Unity engine's value types and services: vectors, colours, Random, Debug,
// Screen, Camera, Input, Application, PlayerPrefs, Animator, colliders, renderers and the UI
// Image and Button. Plain working replacements, not the engine.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }

        public float magnitude {
            get { return (float)System.Math.Sqrt(x * x + y * y); }
        }

        public static float Distance(Vector2 a, Vector2 b) {
            return (a - b).magnitude;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0f); }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude {
            get { return (float)System.Math.Sqrt(x * x + y * y + z * z); }
        }

        public Vector3 normalized {
            get { return magnitude > 0f ? this * (1f / magnitude) : this; }
        }

        public static float Distance(Vector3 a, Vector3 b) {
            return (a - b).magnitude;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString() {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color(Color32 c) {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public static class Random
    {
        private static readonly System.Random source = new System.Random();

        public static float Range(float min, float max) {
            // max is never returned, because NextDouble stays below 1, while Unity's float Range
            // includes max.
            return min + (float)source.NextDouble() * (max - min);
        }
    }

    public static class Debug
    {
        public static void Log(object message) {
            System.Console.WriteLine(message);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The dpi and the screen size are fixed values, whatever display the program runs on.
        /// </summary>
        public static float dpi {
            get { return 320f; }
        }

        public static int width {
            get { return 1920; }
        }

        public static int height {
            get { return 1080; }
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The camera on the active object tagged "MainCamera".
        /// </summary>
        public static Camera main {
            get {
                // Camera.enabled is not checked, while Unity's Camera.main takes only an enabled
                // camera.
                var tagged = Engine.objects.FirstOrDefault(go => go.tag == "MainCamera" && go.activeInHierarchy);
                return tagged == null ? null : tagged.GetComponent<Camera>();
            }
        }

        /// <summary>
        /// Orthographic: the screen centre plus 100 pixels a world unit.
        /// </summary>
        public Vector3 WorldToScreenPoint(Vector3 position) {
            // The camera's own position, rotation and size are ignored: world (1, 2) maps to
            // (1060, 740) on the 1920 by 1080 screen.
            return new Vector3(Screen.width / 2f + 100f * position.x, Screen.height / 2f + 100f * position.y, position.z);
        }
    }

    public enum KeyCode
    {
        Escape
    }

    /// <summary>
    /// A key pressed with Press is held for that many frames; GetKeyUp is true in the frame after.
    /// </summary>
    public static class Input
    {
        private static readonly Dictionary<KeyCode, int> held = new Dictionary<KeyCode, int>();
        private static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) {
            return held.ContainsKey(key);
        }

        public static bool GetKeyUp(KeyCode key) {
            return released.Contains(key);
        }

        public static void Press(KeyCode key, int frames) {
            held[key] = frames;
        }

        internal static void EndFrame() {
            released.Clear();
            foreach(var key in held.Keys.ToList()) {
                if(--held[key] <= 0) {
                    held.Remove(key);
                    released.Add(key);
                }
            }
        }

        internal static void Clear() {
            held.Clear();
            released.Clear();
        }
    }

    public static class Application
    {
        public static int targetFrameRate;
        /// <summary>
        /// Set by Quit; the hosting program ends when it sees it.
        /// </summary>
        public static bool quitRequested;

        public static void Quit() {
            Debug.Log("Application: quit");
            quitRequested = true;
        }

        public static void LoadLevel(string name) {
            SceneManagement.SceneManager.LoadScene(name);
        }
    }

    /// <summary>
    /// Kept in memory and written to a file in the working folder by Save; read back at first use.
    /// </summary>
    public static class PlayerPrefs
    {
        public const string path = "PlayerPrefs.txt";
        private static Dictionary<string, string> loaded;

        private static Dictionary<string, string> values {
            get {
                if(loaded == null) {
                    loaded = File.Exists(path)
                        ? File.ReadAllLines(path).Select(line => line.Split('\t')).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return loaded;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) {
            string value;
            int result;
            return values.TryGetValue(key, out value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static void SetInt(string key, int value) {
            values[key] = value.ToString(CultureInfo.InvariantCulture);
        }

        public static float GetFloat(string key, float defaultValue = 0f) {
            string value;
            float result;
            return values.TryGetValue(key, out value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static void SetFloat(string key, float value) {
            values[key] = value.ToString("R", CultureInfo.InvariantCulture);
        }

        public static void DeleteAll() {
            values.Clear();
        }

        /// <summary>
        /// Nothing reaches the file unless Save is called. Unity also writes preferences when the
        /// application quits, but here Restart drops any values that were not saved.
        /// </summary>
        public static void Save() {
            File.WriteAllLines(path, values.Select(kv => kv.Key + "\t" + kv.Value));
        }

        internal static void Unload() {
            loaded = null;
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash;
    }

    /// <summary>
    /// Keeps the playing state and parameters, and prints what it is told to play.
    /// </summary>
    public class Animator : Behaviour
    {
        public float speed = 1f;
        public string state = "Idle";
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) {
            state = stateName;
            Debug.Log(name + " plays " + stateName);
        }

        public void SetBool(string parameter, bool value) {
            bools[parameter] = value;
            Debug.Log(name + ": " + parameter + " = " + value);
        }

        public bool GetBool(string parameter) {
            bool value;
            return bools.TryGetValue(parameter, out value) && value;
        }

        public void SetTrigger(string trigger) {
            // The trigger is only printed: no parameter is set and state does not change, whereas
            // in Unity a trigger drives the controller's transitions.
            Debug.Log(name + ": " + trigger);
        }

        /// <summary>
        /// The state's hash is FNV-1a of its name, the same on every run.
        /// </summary>
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
            // layerIndex is ignored, and this hash is not the value that Unity's
            // Animator.StringToHash gives, so it matches only hashes made the same way.
            var hash = 2166136261u;
            foreach(var c in state) {
                hash = (hash ^ c) * 16777619u;
            }
            return new AnimatorStateInfo { nameHash = (int)hash };
        }
    }

    /// <summary>
    /// A UI element's placement; added beside the object's Transform.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
    }

    public class Renderer : Component
    {
        public string sortingLayerName = "Default";
        public int sortingOrder;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SpriteRenderer : Renderer
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color = new Color(1f, 1f, 1f, 1f);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        /// <summary>
        /// What a press calls, as the button's OnClick list wired in a scene.
        /// </summary>
        public System.Action onClick;
    }
}
