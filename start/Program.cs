using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;

// Starts the program the way its users do: the first scene (LoginUI) on the engine stand-in's frame
// loop, against the game-server stand-in on 127.0.0.1 unless --server host:port is given.
// A line such as "LoginUI.LoginGuest" on standard input calls that public method of the live
// component, as an NGUI button would; "type Component text" sets the value of the first UIInput under that
// component's object, as typing would; "key KeyCode" presses that key for one frame (e.g. "key Escape", the
// back key, or "key UpArrow"); "press Name" sends OnClick to the live object of that name, as NGUI delivers a click
// (UICamera.Notify); "list Type" prints the live ones of a type as Type#n with their object paths; "drag dx dy" puts a finger down mid-screen, moves it by (dx, dy) pixels (y up) over 10 frames,
// holds it 20 frames and lifts it, through Input's touches; "wait N" waits N seconds before the next line; "quit" ends. --device id makes the device
// report another id (GAME_DEVICE_ID), so a second run logs in as another player.
public static class Program
{
    public static int Main(string[] args)
    {
        string server = null, scene = Scenes.First;
        int startExp = 0;
        var startCards = new List<int>();
        EngineHost.DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        EngineHost.PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClient");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--data") EngineHost.PersistentDataPath = args[i + 1];
            else if (args[i] == "--scene") scene = args[i + 1];
            else if (args[i] == "--device") Environment.SetEnvironmentVariable("GAME_DEVICE_ID", args[i + 1]);
            else if (args[i] == "--exp") startExp = int.Parse(args[i + 1]);
            else if (args[i] == "--cards") startCards.AddRange(args[i + 1].Split(',').Select(int.Parse));
        }

        GameServer.Server stand_in = null;
        if (server == null)
        {
            stand_in = new GameServer.Server { StartExp = startExp, StartCardIdxz = startCards };
            stand_in.Start();
            server = "127.0.0.1:" + stand_in.Port;
            Console.WriteLine("Game-server stand-in on " + server);
        }
        WWW.HostMap["api-host.example:22300"] = server;

        Scenes.Register();
        EngineHost.LoadScene(scene);

        // Standard input is read on its own thread; at its end the game keeps running until it quits or Ctrl+C.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string l;
            while ((l = Console.ReadLine()) != null) lines.Add(l);
            Console.WriteLine("(standard input closed: the game runs on until it quits; Ctrl+C ends it)");
        }) { IsBackground = true }.Start();
        bool interrupted = false;
        Console.CancelKeyPress += (s, e) => { e.Cancel = true; interrupted = true; };

        double resumeAt = 0;
        string scene_shown = null, panel_shown = null, tutorial_shown = null;
        while (!EngineHost.QuitRequested && !interrupted)
        {
            var started = DateTime.UtcNow;
            if (touchFrames.Count > 0)
            {
                Vector2? finger = touchFrames.Dequeue();
                Input.Touches.Clear();
                if (finger != null) Input.Touches.Add(new Touch { position = finger.Value });
            }
            EngineHost.Step();
            Input.PressedKeys.Clear(); Input.HeldKeys.Clear();
            // The log names each scene, main-menu panel and tutorial prompt as it comes up.
            if (EngineHost.CurrentScene != scene_shown) Console.WriteLine("Scene: " + (scene_shown = EngineHost.CurrentScene));
            string panel = MainMenuPanelManager.Instance != null ? MainMenuPanelManager.Instance.CurrentPanel : null;
            if (!string.IsNullOrEmpty(panel) && panel != panel_shown) Console.WriteLine("Panel: " + (panel_shown = panel));
            string tutorial = TutorialUI.TutorialNow() ? (TutorialUI.Instance.TopTextBox.activeSelf ? TutorialUI.Instance.TopTextLabel : TutorialUI.Instance.BottomTextLabel).text : null;
            if (tutorial != tutorial_shown && (tutorial_shown = tutorial) != null) Console.WriteLine("Tutorial: " + tutorial);
            if (Time.realtimeSinceStartup >= resumeAt && lines.TryTake(out string line))
            {
                line = line.Trim();
                if (line == "quit") break;
                if (line.StartsWith("wait ") && double.TryParse(line.Substring(5), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double seconds))
                    resumeAt = Time.realtimeSinceStartup + seconds;
                else if (line.StartsWith("key ") && Enum.TryParse(line.Substring(4).Trim(), true, out KeyCode key)) { Input.PressedKeys.Add(key); Input.HeldKeys.Add(key); }
                else if (line.StartsWith("type ")) TypeText(line.Substring(5));
                else if (line.StartsWith("press ")) PressObject(line.Substring(6).Trim());
                else if (line.StartsWith("drag ")) Drag(line.Substring(5));
                else if (line.StartsWith("list ")) List(line.Substring(5).Trim());
                else if (line.Length > 0) Press(line);
            }
            var left = TimeSpan.FromSeconds(EngineHost.FrameTime) - (DateTime.UtcNow - started);
            if (left > TimeSpan.Zero) Thread.Sleep(left);
        }
        stand_in?.Stop();
        return 0;
    }

    static readonly System.Collections.Generic.Queue<Vector2?> touchFrames = new System.Collections.Generic.Queue<Vector2?>();

    static void Drag(string rest)
    {
        string[] parts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        if (parts.Length != 2 || !float.TryParse(parts[0], System.Globalization.NumberStyles.Float, inv, out float dx) || !float.TryParse(parts[1], System.Globalization.NumberStyles.Float, inv, out float dy))
        { Console.WriteLine("drag needs dx dy"); return; }
        Console.WriteLine("> drag " + rest);
        Vector2 from = new Vector2(Screen.width / 2f, Screen.height / 2f);
        for (int i = 0; i <= 30; i++) touchFrames.Enqueue(from + new Vector2(dx, dy) * Math.Min(i, 10) / 10f);
        touchFrames.Enqueue(null);
    }

    static void TypeText(string rest)
    {
        int space = rest.IndexOf(' ');
        Component target = EngineHost.FindComponent(space > 0 ? rest.Substring(0, space) : rest);
        UIInput input = target != null ? target.GetComponentInChildren<UIInput>() : null;
        if (input == null) { Console.WriteLine("No live UIInput under " + rest); return; }
        input.value = space > 0 ? rest.Substring(space + 1) : "";
    }

    static void PressObject(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) { Console.WriteLine("No live object " + name); return; }
        Console.WriteLine("> press " + name);
        UICamera.Notify(go, "OnClick", null);
    }

    // Prints the live components of a type as "Type#n" with their object's path, for picking one by number.
    static void List(string typeName)
    {
        Type type = typeof(LoginUI).Assembly.GetType(typeName);
        UnityEngine.Object[] live = type != null ? UnityEngine.Object.FindObjectsOfType(type) : new UnityEngine.Object[0];
        for (int i = 0; i < live.Length; i++)
        {
            string path = "";
            for (Transform t = ((Component)live[i]).transform; t != null; t = t.parent) path = "/" + t.name + path;
            Console.WriteLine(typeName + "#" + i + " " + path);
        }
    }

    // "Type" is the first live component of that type, "Type#n" the n-th (from 0), e.g. a list's second row.
    static Component Live(string spec)
    {
        int hash = spec.IndexOf('#');
        if (hash < 0) return EngineHost.FindComponent(spec);
        Type type = typeof(LoginUI).Assembly.GetType(spec.Substring(0, hash));
        UnityEngine.Object[] live = type != null ? UnityEngine.Object.FindObjectsOfType(type) : new UnityEngine.Object[0];
        return int.TryParse(spec.Substring(hash + 1), out int n) && n >= 0 && n < live.Length ? (Component)live[n] : null;
    }

    // "Component.Method 3" passes whole numbers to a method that takes ints (an int button's id).
    static void Press(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        object[] args = Array.ConvertAll(words, w => int.TryParse(w, out int n) ? (object)n : null)[1..];
        int dot = words[0].LastIndexOf('.');
        Component target = dot > 0 && Array.IndexOf(args, null) < 0 ? Live(words[0].Substring(0, dot)) : null;
        MethodInfo method = target?.GetType().GetMethod(words[0].Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, null, Array.ConvertAll(args, a => typeof(int)), null);
        if (method == null) { Console.WriteLine("No live public method " + line); return; }
        Console.WriteLine("> " + line);
        object result;
        try { result = method.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return; }
        if (result is System.Collections.IEnumerator routine && target is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
    }
}
