using System;
using System.IO;
using Ionic.Zlib;
using UnityEngine;
using Xunit;

// Job 43: the dev scenes, each started by name as `--scene <Name>` does.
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
