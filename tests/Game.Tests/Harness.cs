using System;
using System.IO;
using UnityEngine;

// The engine stand-in is one global frame loop, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Boots the program as the start program does: a fresh engine and PlayerPrefs folder, the scenes,
// and the game-server stand-in on 127.0.0.1 that the code's own server name is pointed at.
public static class Harness
{
    public static GameServer.Server Server { get; private set; }

    public static void Boot()
    {
        EngineHost.Reset();
        EngineHost.DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        EngineHost.PersistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        if (Server == null)
        {
            Server = new GameServer.Server();
            Server.Start();
        }
        WWW.HostMap["api-host.example:22300"] = "127.0.0.1:" + Server.Port;
        Scenes.Register();
    }

    public static T Find<T>() where T : Component { return UnityEngine.Object.FindObjectOfType<T>(); }

    // A private field of the game's code, read as a test of what it holds.
    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance).GetValue(target);
    }

    // Runs frames until the condition holds; false when it never did.
    public static bool Run(Func<bool> until, int maxFrames = 3000) { return EngineHost.RunUntil(until, maxFrames); }

    // The start chain as a user takes it: the first scene, the EULA accepted, a guest login, until MainMenu runs.
    public static void LoginToMainMenu()
    {
        Boot();
        EngineHost.LoadScene(Scenes.First);
        Run(() => Find<LoginUI>() != null);
        EngineHost.RunFrames(5);
        Find<LoginUI>().OnClickAgree();
        Run(() => Field<bool>(Find<LoginUI>(), "versionCheck"));
        Find<LoginUI>().LoginGuest();
        if (!Run(() => EngineHost.CurrentScene == "MainMenu" && Find<MainMenuPanelManager>() != null, 6000))
            throw new InvalidOperationException("the start chain did not reach MainMenu");
        EngineHost.RunFrames(10);
    }
}
