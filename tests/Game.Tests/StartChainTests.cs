using UnityEngine;
using Xunit;

// Jobs 1-3: the login scene through the EULA, server list, version, bundles, tables and login to MainMenu.
public class StartChainTests
{
    [Fact]
    public void GuestLoginReachesMainMenuWithTheServersAccount()
    {
        Harness.LoginToMainMenu();
        Assert.Equal("MainMenu", EngineHost.CurrentScene);
        Assert.NotEqual(string.Empty, Protocol.Session0);
        Assert.Equal(Protocol.PCInfo.nIdx, Harness.Server.Accounts[Protocol.LoginKey].nIdx);
    }
}
