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

    // persistentDataPath: the PlayerPrefs folder of an earlier start (a second run); by default a fresh one.
    public static void Boot(string persistentDataPath = null)
    {
        EngineHost.Reset();
        // A fresh start has the request queue open (an earlier test's battle may have held it).
        NetworkManager.PopAllSendState();
        // A new process starts without the flags a battle result leaves to route the main menu's reload.
        GameResultUI.reStartCheck = GameResultUI.reStartCheck_Raid = GameResultUI.nextStageCheck = GameResultUI.challengeCheck = GameResultUI.questCheck = false;
        // A new process has no UserData yet (an earlier test's shop left its UpdateVIPInfo in OnChangeDelegate, run on the next login).
        typeof(UserData).GetField("instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
        // Nor the server's trigger popups (an earlier test's offer).
        ((System.Collections.IList)typeof(TriggerPopupManager).GetField("popups", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).Clear();
        EngineHost.DataPath = AppContext.BaseDirectory.TrimEnd('/', '\\');
        EngineHost.PersistentDataPath = persistentDataPath ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        if (Server == null)
        {
            Server = new GameServer.Server();
            Server.Start();
        }
        // A test's new account has the 2 starter cards (a new account of the start program has none).
        Server.StartCards = 2;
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

    // The first scene after its first frames (the EULA shown on a first start).
    public static LoginUI OpenLogin(string persistentDataPath = null)
    {
        Boot(persistentDataPath);
        EngineHost.LoadScene(Scenes.First);
        Run(() => Find<LoginUI>() != null);
        EngineHost.RunFrames(5);
        return Find<LoginUI>();
    }

    // The start chain as a user takes it: the first scene, the EULA accepted, a guest login, until MainMenu runs.
    // startCards: the cards a new account is given (an account already on the server keeps its own).
    public static void LoginToMainMenu(int startCards = 2)
    {
        OpenLogin().OnClickAgree();
        Server.StartCards = startCards;
        Run(() => Field<bool>(Find<LoginUI>(), "versionCheck"));
        Find<LoginUI>().LoginGuest();
        if (!Run(() => EngineHost.CurrentScene == "MainMenu" && Find<MainMenuPanelManager>() != null, 6000))
            throw new InvalidOperationException("the start chain did not reach MainMenu");
        EngineHost.RunFrames(10);
    }
}
