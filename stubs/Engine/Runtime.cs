// Stand-in for UnityEngine's static services (Time, Screen, Input, Application, PlayerPrefs,
// Handheld, Debug, GUI, Resources) and its assets and renderers. What leaves the device is printed
// as one tagged line, as ../shared/DESIGN.md lists.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get { return 1f / 30f; } }
        public static float fixedDeltaTime { get { return 1f / 30f; } }
        public static float time { get { return (float)now; } }
        public static int frameCount { get; private set; }
        internal static void Advance()
        {
            frameCount++;
            now += 1.0 / 30.0;
        }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
    }

    public static class Input
    {
        static Vector3 mouse;
        static bool held;
        static int downFrame = -1;
        public static Vector3 mousePosition { get { return mouse; } }
        public static bool GetMouseButton(int button) { return button == 0 && held; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && Time.frameCount == downFrame; }

        /// <summary>Set by the player: the mouse moves, and a press counts as down in the next frame.</summary>
        public static void SetMouse(Vector3 position, bool down)
        {
            mouse = position;
            if (down && !held) downFrame = Time.frameCount + 1;
            held = down;
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; } = "save";
        public static string unityVersion { get { return "2019.4.0f1"; } }
        public static string productName { get; set; } = "Game";
        public static bool quitRequested { get; private set; }
        public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
        public static void LoadLevel(string name) { Console.WriteLine("[scene] " + name); }
        public static void Quit()
        {
            Console.WriteLine("[quit]");
            quitRequested = true;
        }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                    {
                        foreach (string line in File.ReadAllLines(FilePath))
                        {
                            int i = line.IndexOf('=');
                            if (i > 0) values[line.Substring(0, i)] = line.Substring(i + 1);
                        }
                    }
                }
                return values;
            }
        }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Handheld
    {
        public static void Vibrate() { Console.WriteLine("[vibrate]"); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("[log] " + message); }
    }

    /// <summary>IMGUI: a Button returns true in the OnGUI after the player tapped its label.</summary>
    public static class GUI
    {
        static string click;
        internal static List<string> drawn = new List<string>();
        public static IReadOnlyList<string> Buttons { get; private set; } = new List<string>();
        public static bool Click(string label)
        {
            if (!Buttons.Contains(label)) return false;
            click = label;
            return true;
        }
        internal static void BeginFrame() { drawn = new List<string>(); }
        internal static void EndFrame()
        {
            Buttons = drawn;
            click = null;
        }
        public static bool Button(Rect position, string text)
        {
            drawn.Add(text);
            return text == click;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class Texture : Object { }
    public sealed class Texture2D : Texture
    {
        public int width, height;
        public Texture2D(int width, int height)
        {
            this.width = width;
            this.height = height;
        }
    }
    public sealed class Sprite : Object { }
    public sealed class AudioClip : Object { }

    public class Material : Object
    {
        public Texture mainTexture;
        public Material(Material source)
        {
            if (source != null) mainTexture = source.mainTexture;
        }
        public void SetTextureScale(string name, Vector2 value) { }
        public void SetTextureOffset(string name, Vector2 value) { }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Color startColor, endColor;
        public float startWidth, endWidth;
        [SerializeField] List<Vector3> points = new List<Vector3>();
        public int positionCount
        {
            get { return points.Count; }
            set
            {
                while (points.Count < value) points.Add(Vector3.zero);
                if (points.Count > value) points.RemoveRange(value, points.Count - value);
            }
        }
        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class AudioBehaviour : Behaviour { }
    public sealed class AudioSource : AudioBehaviour
    {
        public void PlayOneShot(AudioClip clip) { Console.WriteLine("[audio] PlayOneShot " + clip.name); }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("[audio] PlayClipAtPoint " + clip.name); }
    }

    /// <summary>Maps screen points to world points 1:1.</summary>
    public sealed class Camera : Behaviour
    {
        public static Camera main { get { return Object.FindObjectOfType<Camera>(); } }
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToWorldPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector3 worldPoint)
        {
            worldPoint = screenPoint;
            return true;
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        string className;
        public AndroidJavaObject(string className, params object[] args) { this.className = className; }
        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            Console.WriteLine("[android] " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
            return default(ReturnType);
        }
        public void Dispose() { }
    }

    /// <summary>Reads the Resources folder copied beside the game's assembly.</summary>
    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        public static string Root { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type type)
        {
            if (type == typeof(TextAsset))
            {
                string file = Path.Combine(Root, path + ".json");
                return File.Exists(file) ? new TextAsset { name = path, text = File.ReadAllText(file) } : null;
            }
            if (type == typeof(GameObject))
            {
                if (!prefabs.TryGetValue(path, out GameObject go))
                {
                    string file = Path.Combine(Root, path + ".prefab");
                    if (!File.Exists(file)) return null;
                    go = Prefab.Build(File.ReadAllLines(file));
                    prefabs[path] = go;
                }
                return go;
            }
            // Art and sound are missing: a blank placeholder named after the path stands in.
            var placeholder = type == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(type, true);
            placeholder.name = path;
            return placeholder;
        }
    }
}
