using System;
using System.IO;
using Ionic.Zlib;
using UnityEngine;
using Xunit;

// The dev scenes, each started by name as `--scene <Name>` does.
public class DevScenesTests
{
    // NetworkTestHelper's start runs server info, version, login and the bug report against the stand-in, logging each
    // reply and no failed check.
    [Fact]
    public void NetworkTestHelperSceneRunsItsRoundTrips()
    {
        bool bugReport = false;
        var log = new StringWriter();
        TextWriter console = Console.Out;
        Harness.Boot();
        Harness.Server.Handlers[typeof(MSGCM_Dev_Client_BugReport)] = (request, reply) => bugReport = true;
        Console.SetOut(log);
        try
        {
            EngineHost.LoadScene("NetworkTestHelper");
            Assert.True(Harness.Run(() => bugReport, 6000));
            EngineHost.RunFrames(30);
        }
        finally
        {
            Console.SetOut(console);
            Harness.Server.Handlers.Remove(typeof(MSGCM_Dev_Client_BugReport));
        }
        Assert.True(Harness.Server.Accounts.ContainsKey("qwtf"));
        foreach (string reply in new[] { "MSGCM_ServerInfo", "MSGCM_Version", "MSGCM_Login", "MSGCM_Dev_Client_BugReport" })
            Assert.Contains("Message Receive : " + reply, log.ToString());
        Assert.DoesNotContain("Error:", log.ToString());
    }

    // PoolTest drives a mission's wave once the data is loaded: its enemies come out of the pool.
    [Fact]
    public void PoolTestSpawnsItsWave()
    {
        Harness.Boot();
        EngineHost.LoadScene("PoolTest");
        Assert.True(Harness.Run(() => UnityEngine.Object.FindObjectsOfType<Enemy>().Length >= 3, 6000));
    }

    // LoadingManager's touch loads the battle with the squad and mission a start sets: the card's plane flies, the wave comes.
    [Fact]
    public void LoadingManagerStartsTheBattle()
    {
        Harness.Boot();
        EngineHost.LoadScene("LoadingManager");
        Assert.True(Harness.Run(() => Harness.Find<LoadingManager>().label.text == "TOUCH\nTO\nSTART", 6000));
        Input.HeldKeys.Add(KeyCode.Mouse0);
        EngineHost.RunFrames(1);
        Input.HeldKeys.Clear();
        Assert.True(Harness.Run(() => EngineHost.CurrentScene == "Game" && UnityEngine.Object.FindObjectsOfType<Enemy>().Length > 0));
        Assert.Equal(GlobalVariables.Instance.CardIdxz[0], Harness.Find<PlayerPlanes>().planes[0].PlaneData.Card.nIdx);
    }

    // ZlibTest's fixed D:/Test paths are read under the folder the GAME_DEV_FILES setting names.
    [Fact]
    public void ZlibTestInflatesTheFileTheRunProvides()
    {
        string root = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(Path.Combine(root, "D:", "Test"));
        File.WriteAllBytes(Path.Combine(root, "D:", "Test", "222.zip"), DeflateStream.CompressString("inflated by ZlibTest"));
        string cwd = Environment.CurrentDirectory;
        Environment.SetEnvironmentVariable(Scenes.DevFilesVariable, root);
        try
        {
            Harness.Boot();
            EngineHost.LoadScene("ZlibTest");
            EngineHost.RunFrames(2);
        }
        finally
        {
            Environment.SetEnvironmentVariable(Scenes.DevFilesVariable, null);
            Environment.CurrentDirectory = cwd;
        }
        Assert.Equal("inflated by ZlibTest", File.ReadAllText(Path.Combine(root, "D:", "Test", "inflate222")));
    }
}
