using System;
using UnityEngine;

// The scenes that the code loads, as the host would build them from its scene files:
// each scene's root objects with the game's components they hold. A serialized reference left
// unassigned here gets a blank child from the engine stand-in; what the code reads as set in the
// scene (counts, times, fixed-size arrays) is set here.
public static partial class Scenes
{
    public const string First = "Login";

    public static void Register()
    {
        EngineHost.RegisterScene(First, BuildLogin);
        EngineHost.RegisterScene("MainMenu", BuildMainMenu);
        RegisterGame();
        RegisterDev();
    }

    // The login scene: LoginUI with its loading background (one picture, swapped every 2 s), hidden until login.
    static void BuildLogin()
    {
        LoginUI login = new GameObject("LoginUI").AddComponent<LoginUI>();
        login.loadingBackground = Child<LoadingBackground>(login.transform, "LoadingBackground");
        login.loadingBackground.maxCount = 1;
        login.loadingBackground.speed = 2f;
        login.loadingBackground.gameObject.SetActive(false);
        login.Eula = new GameObject("Eula");
        login.Eula.transform.parent = login.transform;
        login.Eula.SetActive(false);
        new GameObject("IgaworksLink", typeof(IgaworksLink));
    }

    // MainMenu: the scene file Resources/Scenes/MainMenu.prefab.json (the panel manager with its panel root, tabs in
    // MainMenuTab's order, fade, package popups and the menu's own popups).
    static void BuildMainMenu()
    {
        GameObject scene = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Scenes/MainMenu"));
        scene.name = "MainMenuPanelManager";
    }

    static T Child<T>(Transform parent, string name) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        return go.AddComponent<T>();
    }
}
