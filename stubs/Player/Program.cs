// Stand-in for the Unity player. It builds what the game's scene would hold (camera, UI canvas with
// its GraphicRaycaster, an AudioSource, the Umeng lifecycle object and the start object), then
// reads one command a line from standard input and runs 1 simulated second of frames after each:
//   tap X | tap X#2 | drag X x y | press x y | move x y | release | wait S | pause | resume | quit | show
// Several commands on one line, separated by " ; ", run in the same frame (e.g. a double tap).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

static class Program
{
    static GameObject canvas;

    static int Main(string[] args)
    {
        string data = "save", scene = "ModuleManager";
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[i + 1];
            else if (args[i] == "--scene") scene = args[i + 1];
            else if (args[i] == "--seed") UnityEngine.Random.InitState(int.Parse(args[i + 1]));
        }
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        Application.persistentDataPath = data;
        BuildScene(scene);
        Run(30);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Runs the game through the Play helper with scripted player commands and checks the
            // ad features against a ConfigServer that reports ads on or off. Tests read the
            // printed screens, the [ad] lines and the save files, and several reuse one Play so a
            // later Run starts from the save the earlier one left.
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            Console.WriteLine("> " + line);
            int frames = 0;
            // "tap A ; tap B" runs both in the same frame, e.g. a double tap.
            foreach (string command in line.Split(" ; ")) frames = Math.Max(frames, Command(command.Trim()));
            Run(frames);
            if (Application.quitRequested)
            {
                EngineLoop.Broadcast("OnApplicationQuit");
                return 0;
            }
        }
        return 0;
    }

    /// <summary>Carries out one command and says how many frames should run after it.</summary>
    static int Command(string line)
    {
        string[] p = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        int frames = 30;
        switch (p[0])
        {
            case "tap": Tap(line.Substring(4).Trim()); break;
            case "drag": Drag(string.Join(" ", p.Skip(1).Take(p.Length - 3)), Num(p[p.Length - 2]), Num(p[p.Length - 1])); break;
            case "press": Input.SetMouse(new Vector3(Num(p[1]), Num(p[2]), 0), true); break;
            case "move": Input.SetMouse(new Vector3(Num(p[1]), Num(p[2]), 0), Input.GetMouseButton(0)); break;
            case "release": Input.SetMouse(Input.mousePosition, false); break;
            // A wait counts 30 frames per simulated second and no real time passes, while Unity's
            // frame rate follows the clock; wait 1.5 gives 45 frames.
            case "wait": frames = (int)Math.Round(Num(p[1]) * 30); break;
            case "pause": EngineLoop.Broadcast("OnApplicationPause", true); break;
            case "resume": EngineLoop.Broadcast("OnApplicationPause", false); break;
            case "quit": Application.Quit(); frames = 0; break;
            case "show": Show(); frames = 0; break;
            default: Console.WriteLine("[player] unknown command " + p[0]); frames = 0; break;
        }
        return frames;
    }

    static float Num(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Run(int frames)
    {
        for (int i = 0; i < frames && !Application.quitRequested; i++) EngineLoop.Frame();
    }

    static void BuildScene(string start)
    {
        // The scene is built in code from a few named objects and the start type found by its
        // class name, where Unity would load a saved scene.
        new GameObject("Main Camera").AddComponent<Camera>();
        canvas = new GameObject("Canvas");
        canvas.transform.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        canvas.AddComponent<GraphicRaycaster>();
        new GameObject("AudioSource").AddComponent<AudioSource>();
        new GameObject("UmengAndroidLifeCycleCallBack").AddComponent<UmengAndroidLifeCycleCallBack>();
        Type type = typeof(ModuleManager).Assembly.GetTypes().FirstOrDefault(t => t.Name == start && typeof(MonoBehaviour).IsAssignableFrom(t));
        if (type == null) throw new ArgumentException("no MonoBehaviour named " + start);
        new GameObject(start).AddComponent(type);
    }

    /// <summary>
    /// Active objects, topmost window first: later roots, and later windows under the canvas and
    /// its layers, come first; inside a window the order is the window's own.
    /// </summary>
    static List<GameObject> Topmost()
    {
        var list = new List<GameObject>();
        List<GameObject> roots = EngineLoop.SceneObjects().Where(o => o.transform.parent == null).ToList();
        roots.Reverse();
        foreach (GameObject root in roots) Windows(root.transform, list);
        return list.Where(o => o.activeInHierarchy).ToList();
    }

    static void Windows(Transform t, List<GameObject> list)
    {
        bool container = t.gameObject == canvas || (t.parent != null && t.parent.gameObject == canvas && t.GetComponents().Length == 1);
        if (!container)
        {
            list.AddRange(t.GetComponentsInChildren<Transform>(true).Select(c => c.gameObject));
            return;
        }
        list.Add(t.gameObject);
        List<Transform> children = t.Cast<Transform>().ToList();
        children.Reverse();
        foreach (Transform c in children) Windows(c, list);
    }

    static Component Control(GameObject o)
    {
        for (Transform t = o.transform; t != null; t = t.parent)
        {
            Component c = (Component)t.GetComponent<Button>() ?? t.GetComponent<Toggle>();
            if (c != null) return c;
        }
        return null;
    }

    static void Tap(string target)
    {
        int n = 1;
        int hash = target.LastIndexOf('#');
        if (hash > 0 && int.TryParse(target.Substring(hash + 1), out int k))
        {
            n = k;
            target = target.Substring(0, hash);
        }
        var found = new List<Component>();
        foreach (GameObject o in Topmost())
        {
            Component c = null;
            if (o.name == target) c = (Component)o.GetComponent<Button>() ?? o.GetComponent<Toggle>();
            else if (o.GetComponent<Text>() != null && o.GetComponent<Text>().text == target) c = Control(o);
            if (c != null && !found.Contains(c)) found.Add(c);
        }
        if (found.Count >= n)
        {
            Component c = found[n - 1];
            GraphicRaycaster raycaster = canvas.GetComponent<GraphicRaycaster>();
            if (c.transform.IsChildOf(canvas.transform) && !raycaster.enabled)
            {
                Console.WriteLine("[player] the UI takes no taps now");
            }
            else if (c is Button b)
            {
                // A tap calls onClick directly and checks only the raycaster, interactable and
                // enabled. Unlike a click in Unity, it sends no pointer events and does not check
                // whether another graphic covers the button.
                if (b.interactable && b.enabled) b.onClick.Invoke();
                else Console.WriteLine("[player] " + target + " does not answer");
            }
            else if (c is Toggle tg)
            {
                if (tg.interactable && tg.enabled) tg.isOn = !tg.isOn;
                else Console.WriteLine("[player] " + target + " does not answer");
            }
            return;
        }
        if (n == 1 && GUI.Click(target)) return;
        Console.WriteLine("[player] no control " + target);
    }

    static void Drag(string target, float x, float y)
    {
        GameObject o = Topmost().FirstOrDefault(g => g.name == target);
        MonoBehaviour handler = null;
        for (Transform t = o != null ? o.transform : null; t != null && handler == null; t = t.parent)
            handler = t.GetComponentsInChildren<MonoBehaviour>(false).FirstOrDefault(m => m.gameObject == t.gameObject && m is IDragHandler);
        if (handler == null)
        {
            Console.WriteLine("[player] nothing to drag named " + target);
            return;
        }
        Vector3 from = handler.transform.position;
        var to = new Vector3(x, y, 0);
        var ev = new PointerEventData { position = from, pressEventCamera = Camera.main };
        (handler as IBeginDragHandler)?.OnBeginDrag(ev);
        // The drag is five evenly spaced OnDrag calls, one frame each, with no drag threshold. In
        // Unity, drag events follow the real pointer each frame once it has moved past that
        // threshold.
        for (int i = 1; i <= 5; i++)
        {
            ev.position = Vector3.Lerp(from, to, i / 5f);
            ((IDragHandler)handler).OnDrag(ev);
            EngineLoop.Frame();
        }
        (handler as IEndDragHandler)?.OnEndDrag(ev);
    }

    static readonly string[] mouseTypes = { "HuaXianCtrl", "Board", "Cell" };

    static void Show()
    {
        Console.WriteLine("== screen");
        foreach (Transform root in EngineLoop.SceneObjects().Where(o => o.transform.parent == null && o.activeInHierarchy).Select(o => o.transform))
        {
            if (root.gameObject == canvas || root.GetComponentsInChildren<Graphic>(false).Length > 0 || root.GetComponentsInChildren<Renderer>(false).Length > 0)
                ShowTree(root, 0);
        }
        foreach (string label in GUI.Buttons) Console.WriteLine("[gui] " + label);
        Console.WriteLine("== end");
    }

    static void ShowTree(Transform t, int depth)
    {
        if (!t.gameObject.activeInHierarchy) return;
        var notes = new List<string>();
        Text text = t.GetComponent<Text>();
        if (text != null) notes.Add("\"" + text.text.Replace("\n", "\\n") + "\"");
        Button button = t.GetComponent<Button>();
        if (button != null) notes.Add(button.interactable && button.enabled ? "[button]" : "[button, not interactable]");
        Toggle toggle = t.GetComponent<Toggle>();
        if (toggle != null) notes.Add(toggle.isOn ? "[toggle on]" : "[toggle off]");
        Slider slider = t.GetComponent<Slider>();
        if (slider != null) notes.Add(string.Format(CultureInfo.InvariantCulture, "[slider {0:0.00}]", slider.value));
        Image image = t.GetComponent<Image>();
        if (image != null && image.fillAmount < 1) notes.Add(string.Format(CultureInfo.InvariantCulture, "[fill {0:0.00}]", image.fillAmount));
        if (image != null && image.sprite != null) notes.Add("[sprite " + image.sprite.name + "]");
        LineRenderer line = t.GetComponent<LineRenderer>();
        if (line != null) notes.Add("[line " + string.Join(" ", Enumerable.Range(0, line.positionCount).Select(i => line.GetPosition(i))) + "]");
        MeshRenderer mesh = t.GetComponent<MeshRenderer>();
        if (mesh != null && mesh.sharedMaterial != null && mesh.sharedMaterial.mainTexture != null) notes.Add("[texture " + mesh.sharedMaterial.mainTexture.name + "]");
        bool input = t.GetComponents().Any(c => c is IDragHandler || mouseTypes.Contains(c.GetType().Name));
        if (input) notes.Add("@" + t.position);
        Console.WriteLine(new string(' ', depth * 2) + t.name + (notes.Count > 0 ? " " + string.Join(" ", notes) : ""));
        foreach (Transform c in t) ShowTree(c, depth + 1);
    }
}
