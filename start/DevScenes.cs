using System;
using System.Collections;
using System.IO;
using UnityEngine;

// The dev and test scenes, each started by name with --scene (e.g. `--scene NetworkTestHelper`): each holds the
// object with the dev script, as its scene file did, plus what that scene file gave it (sprites, meshes, a loader).
public static partial class Scenes
{
    // ZlibTest reads and writes fixed paths ("D:/Test/222.zip"). On this host such a path is relative, so the scene
    // runs in the folder named by GAME_DEV_FILES (default: the PlayerPrefs folder); the run puts D:/Test/222.zip there.
    public const string DevFilesVariable = "GAME_DEV_FILES";

    static void RegisterDev()
    {
        EngineHost.RegisterScene("NetworkTestHelper", () => DevSceneLoader.Hold(false, new GameObject("NetworkTestHelper", typeof(NetworkTestHelper))));
        EngineHost.RegisterScene("LoadingManager", () =>
        {
            DevSceneLoader.Hold(true).Ready = StoryBattle;
            new GameObject("Title", typeof(LoadingManager));
        });
        // PoolTest drives a mission's wave (src/Resources/Patterns) once the data is loaded.
        EngineHost.RegisterScene("PoolTest", () =>
        {
            var wave = UnityEngine.Object.Instantiate(Resources.Load<GameObject>("Patterns/Wave1_1"));
            var test = new GameObject("PoolTest", typeof(PoolTest));
            test.GetComponent<PoolTest>().wave = wave.GetComponent<EnemyFormationWave>();
            DevSceneLoader.Hold(false, test);
        });
        EngineHost.RegisterScene("ZlibTest", () =>
        {
            string dir = Environment.GetEnvironmentVariable(DevFilesVariable);
            Environment.CurrentDirectory = Directory.CreateDirectory(string.IsNullOrEmpty(dir) ? EngineHost.PersistentDataPath : dir).FullName;
            Debug.Log("ZlibTest files under " + Environment.CurrentDirectory);
            new GameObject("ZlibTest", typeof(ZlibTest));
        });
        // A StateMachineBehaviour is an animator-state asset (a ScriptableObject), not a scene component: the scene
        // holds the asset as an animator would; Unity never calls its Start or OnGUI.
        EngineHost.RegisterScene("TestStateMachine", () =>
        {
            new GameObject("StateMachine");
            Debug.Log("TestStateMachine asset: " + ScriptableObject.CreateInstance<TestStateMachine>().GetType().Name);
        });
        EngineHost.RegisterScene("TestProfiler", () => new GameObject("TestProfiler", typeof(TestProfiler)));
        EngineHost.RegisterScene("TestSpecialEnchant", () => new GameObject("TestSpecialEnchant", typeof(TestSpecialEnchant)));
        EngineHost.RegisterScene("TestAsset", () => new GameObject("TestAsset", typeof(TestAsset)));
        EngineHost.RegisterScene("TestHelper", () => new GameObject("TestHelper", typeof(TestHelper)));
        EngineHost.RegisterScene("SelectCampPanel", () =>
        {
            var panel = new GameObject("SelectCampPanel", typeof(SelectCampPanel)).GetComponent<SelectCampPanel>();
            panel.imgFlagAxis = Sprites(panel.transform, "Axis", 4);
            panel.imgFlagAllied = Sprites(panel.transform, "Allied", 4);
        });
        EngineHost.RegisterScene("SelectPlanePanel", () =>
        {
            var panel = new GameObject("SelectPlanePanel", typeof(SelectPlanePanel)).GetComponent<SelectPlanePanel>();
            panel.imgFlags = Sprites(panel.transform, "Flag", 3);
        });
        EngineHost.RegisterScene("TitleViewPlane", () =>
        {
            DevSceneLoader.Hold(true, new GameObject("TitleViewPlane", typeof(TitleViewPlane)));
        });
        EngineHost.RegisterScene("MeshMerger", () =>
        {
            var root = new GameObject("MeshMerger", typeof(MeshMerger));
            for (int i = 0; i < 2; i++)
            {
                var part = new GameObject("Part" + i, typeof(MeshFilter), typeof(MeshRenderer));
                part.transform.parent = root.transform;
                part.GetComponent<MeshFilter>().mesh = new Mesh
                {
                    vertices = new[] { new Vector3(i, 0, 0), new Vector3(i + 1, 0, 0), new Vector3(i, 1, 0) },
                    normals = new[] { new Vector3(0, 0, -1), new Vector3(0, 0, -1), new Vector3(0, 0, -1) },
                    uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) },
                    triangles = new[] { 0, 1, 2 },
                };
            }
        });
        // The Steam build's first scene: the login scene with the SteamManager object (its licence check).
        EngineHost.RegisterScene("SteamLogin", () =>
        {
            // SteamManager is internal to the game assembly, so it is named through that assembly.
            new GameObject("SteamManager", typeof(LoginUI).Assembly.GetType("SteamManager", true));
            BuildLogin();
        });
    }

    // What GlobalVariables.StartGame and its callers set before a battle, for LoadingManager's "Game": story 1-1 with the
    // fire starter card in the first slot, the other slots (and the friend's) empty, no in-battle items.
    static void StoryBattle()
    {
        GlobalVariables g = GlobalVariables.Instance;
        g.MissionType = MissionType.Story;
        g.StageId = g.MissionId = 1;
        g.SpecialMissionIdx = GameData.missions.GetMission(1, 1).nIdx;
        g.IngameItems = new System.Collections.Generic.List<int>();
        int slots = GlobalVariables.CardMaxInGame;
        g.BaseCardIdxz = new int[slots];
        g.CardIdxz = new int[slots];
        g.CardLevelz = new int[slots];
        g.CardLuckz = new int[slots];
        g.CardWingmanz = new _CardWingman[slots];
        g.UserCards = new UserCardData[slots];
        for (int i = 0; i < slots; i++) g.BaseCardIdxz[i] = g.CardIdxz[i] = -1;
        PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(GameData.globals.FireBeginCardInfoIdx);
        g.BaseCardIdxz[0] = card.nBaseCardIdx;
        g.CardIdxz[0] = card.nIdx;
        g.CardLevelz[0] = 1;
    }

    static UISprite[] Sprites(Transform parent, string name, int count)
    {
        var sprites = new UISprite[count];
        for (int i = 0; i < count; i++)
        {
            var go = new GameObject(name + i, typeof(UISprite));
            go.transform.parent = parent;
            sprites[i] = go.GetComponent<UISprite>();
        }
        return sprites;
    }
}

// What the dev scenes' loading step did before their scripts ran or waited on GlobalVariables.IsLoaded, as LoginUI
// does after its version check: the version, the table and battle bundles, the tables, then the battle data. The
// objects in Then are switched on once everything is loaded.
public class DevSceneLoader : MonoBehaviour
{
    public GameObject[] Then = new GameObject[0];
    public bool PlayerModels; // and the background bundles (BG01-BG04), as a battle needs
    // Run once everything is loaded, before the objects in Then are switched on.
    public Action Ready;

    IEnumerator Start()
    {
        int infozVersion = -1;
        GlobalVariables.CheckExist(); // the kept object with the run's NetworkManager, as LoginUI.Awake makes it
        NetworkManager.Version(p => { var v = p as MSGSM_Version; infozVersion = v != null ? v.m_Data.GlobalData.nInfozVersion : 0; });
        while (infozVersion < 0) yield return null;

        var downloads = new System.Collections.Generic.List<IEnumerator>
        {
            ResourceManager.Instance.DownloadInfozBundle(), ResourceManager.Instance.DownloadActiveSkillsBundle(),
            ResourceManager.Instance.DownloadBulletModelsBundle(), ResourceManager.Instance.DownloadBulletsBundle(),
            ResourceManager.Instance.DownloadEffectsBundle(), ResourceManager.Instance.DownloadEnemiesBundle(),
            ResourceManager.Instance.DownloadEnemySkillsBundle(),
        };
        for (int i = 0; PlayerModels && i < ResourceManager.PlayerModelBundleNum; i++)
            downloads.Add(ResourceManager.Instance.DownloadPlayerModelBundle(i));
        for (int i = 1; PlayerModels && i <= ResourceManager.BGTextureBundleNum; i++)
            downloads.Add(ResourceManager.Instance.DownloadBGTextureBundle(i));
        foreach (IEnumerator download in downloads)
            yield return StartCoroutine(download);

        LanguageData.Load();
        GameData.LoadFromBundle(infozVersion);
        yield return StartCoroutine(GlobalVariables.Instance.Load());
        Debug.Log("Dev scene data loaded");
        if (Ready != null) Ready();
        foreach (GameObject go in Then) go.SetActive(true);
    }

    // A loader object for a scene, with the scene's objects that wait for it (built inactive).
    public static DevSceneLoader Hold(bool playerModels, params GameObject[] then)
    {
        foreach (GameObject go in then) go.SetActive(false);
        var loader = new GameObject("Loader", typeof(DevSceneLoader)).GetComponent<DevSceneLoader>();
        loader.Then = then;
        loader.PlayerModels = playerModels;
        return loader;
    }
}
