using UnityEngine;

// The scenes that the code loads, as the host would build them from its scene files:
// each scene's root objects with the game's components they hold.
public static partial class Scenes
{
    public const string First = "Login";

    public static void Register()
    {
        EngineHost.RegisterScene(First, () => new GameObject("LoginUI", typeof(LoginUI)));
        EngineHost.RegisterScene("MainMenu", () => new GameObject("MainMenuPanelManager", typeof(MainMenuPanelManager)));
        RegisterGame();
        RegisterDev();
    }
}
