using System;
using System.Collections.Concurrent;
using System.IO;
using System.Reflection;
using System.Threading;
using UnityEngine;

// Starts the program the way its users do: the first scene (LoginUI) on the engine stand-in's frame
// loop, against the game-server stand-in on 127.0.0.1 unless --server host:port is given.
// A line such as "LoginUI.LoginGuest" on standard input calls that public method of the live
// component, as an NGUI button would; "wait N" waits N seconds before the next line; "quit" ends.
public static class Program
{
    public static int Main(string[] args)
    {
        string server = null, scene = Scenes.First;
        EngineHost.DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        EngineHost.PersistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "GameClient");
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--server") server = args[i + 1];
            else if (args[i] == "--data") EngineHost.PersistentDataPath = args[i + 1];
            else if (args[i] == "--scene") scene = args[i + 1];
        }

        GameServer.Server stand_in = null;
        if (server == null)
        {
            stand_in = new GameServer.Server();
            stand_in.Start();
            server = "127.0.0.1:" + stand_in.Port;
            Console.WriteLine("Game-server stand-in on " + server);
        }
        WWW.HostMap["api-host.example:22300"] = server;

        Scenes.Register();
        EngineHost.LoadScene(scene);

        var lines = new BlockingCollection<string>();
        new Thread(() => { string l; while ((l = Console.ReadLine()) != null) lines.Add(l); }) { IsBackground = true }.Start();

        double resumeAt = 0;
        while (!EngineHost.QuitRequested)
        {
            var started = DateTime.UtcNow;
            EngineHost.Step();
            if (Time.realtimeSinceStartup >= resumeAt && lines.TryTake(out string line))
            {
                line = line.Trim();
                if (line == "quit") break;
                if (line.StartsWith("wait ")) resumeAt = Time.realtimeSinceStartup + double.Parse(line.Substring(5));
                else if (line.Length > 0) Press(line);
            }
            var left = TimeSpan.FromSeconds(EngineHost.FrameTime) - (DateTime.UtcNow - started);
            if (left > TimeSpan.Zero) Thread.Sleep(left);
        }
        stand_in?.Stop();
        return 0;
    }

    static void Press(string line)
    {
        int dot = line.LastIndexOf('.');
        Component target = dot > 0 ? EngineHost.FindComponent(line.Substring(0, dot)) : null;
        MethodInfo method = target?.GetType().GetMethod(line.Substring(dot + 1), BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
        if (method == null) { Console.WriteLine("No live public method " + line); return; }
        Console.WriteLine("> " + line);
        object result = method.Invoke(target, null);
        if (result is System.Collections.IEnumerator routine && target is MonoBehaviour behaviour) behaviour.StartCoroutine(routine);
    }
}
