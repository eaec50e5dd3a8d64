using UnityEngine;
using System;
using System.Text;
using Steamworks;

[DisallowMultipleComponent]
class SteamManager : MonoBehaviour
{
    // Replace with the game's Steam app id.
    private const uint STEAM_APP_ID = 0u;

    private static SteamManager s_instance;
    public static SteamManager Instance
    {
        // Reading Instance with no live manager creates a new one, and its Awake registers it. So
        // any Steamworks call made after shutdown ends up in the double-init check below.
        get { return s_instance ?? new GameObject("SteamManager").AddComponent<SteamManager>(); }
    }

    /// <summary>
    /// This is static, so it outlives the component. It is set only after SteamAPI.Init and the
    /// ticket read succeed.
    /// </summary>
    private static bool s_EverInialized;

    private bool m_bInitialized;
    public static bool Initialized
    {
        get
        {
            return Instance.m_bInitialized;
        }
    }

    CSteamID steamID;
    public string szHexBuffer;

    private SteamAPIWarningMessageHook_t m_SteamAPIWarningMessageHook;

    static private void SteamAPIDebugTextHook(int nSeverity, StringBuilder pchDebugText)
    {
        Debug.LogWarning(pchDebugText);
    }

    void Awake()
    {
        // A duplicate destroys its own object and returns before any Steam call, so only one
        // instance ever initialises.
        if (s_instance != null)
        {
            Destroy(gameObject);
            return;
        }
        s_instance = this;

        if (s_EverInialized)
        {
            // This is almost always an error.
            // The most common case where this happens is when SteamManager gets destroyed because of Application.Quit(),
            // and then some Steamworks code in some other OnDestroy gets called afterwards, creating a new SteamManager.
            // You should never call Steamworks functions in OnDestroy, always prefer OnDisable if possible.
            throw new System.Exception("Tried to Initialize the SteamAPI twice in one session!");
        }

        DontDestroyOnLoad(gameObject);

        if (!Packsize.Test())
        {
            Debug.LogError("[Steamworks.NET] Packsize Test returned false, the wrong version of Steamworks.NET is being run in this platform.", this);
        }

        if (!DllCheck.Test())
        {
            Debug.LogError("[Steamworks.NET] DllCheck Test returned false, One or more of the Steamworks binaries seems to be the wrong version.", this);
        }

        try
        {
            AppId_t appId = new AppId_t(STEAM_APP_ID);
            // True means Steam will relaunch the game through its client, so this copy quits.
            if (SteamAPI.RestartAppIfNecessary(appId))
            {
                Application.Quit();
                return;
            }
        }
        catch (System.DllNotFoundException e)
        {
            Debug.LogError("[Steamworks.NET] Could not load [lib]steam_api.dll/so/dylib. It's likely not in the correct location. Refer to the README for more details.\n" + e, this);
            Application.Quit();
            return;
        }

        m_bInitialized = SteamAPI.Init();
        if (!m_bInitialized)
        {
            CommonPopup.Instance.SetPopup(LanguageData.UIString(LanguageKey.Error_Title), LanguageData.UIString(LanguageKey.Error_Not_SteamLogin),
                () => { Application.Quit(); }, null, false);
            Debug.LogError("[Steamworks.NET] SteamAPI_Init() failed. Refer to Valve's documentation or the comment above this line for more information.", this);
            return;
        }

        steamID = SteamUser.GetSteamID();

        // nTicket receives the number of bytes actually written, and only those are encoded below.
        byte[] ticket = new byte[1024];
        uint nTicket = 0;

        SteamUser.GetAuthSessionTicket(ticket, 1024, out nTicket);

        szHexBuffer = string.Empty;
        for (int i = 0; i < nTicket; i++)
        {
            // Each byte becomes two uppercase hex digits: bytes 0x0A, 0xFF give "0AFF", so the
            // string is 2 × nTicket long.
            szHexBuffer = string.Format("{0}{1:X02}", szHexBuffer, ticket[i]);
        }

        s_EverInialized = true;
    }

    // This should only ever get called on first load and after an Assembly reload, You should never Disable the Steamworks Manager yourself.
    void OnEnable()
    {
        if (s_instance == null)
        {
            s_instance = this;
        }

        if (!m_bInitialized)
        {
            return;
        }

        // The delegate is kept in a field so it stays alive while the native side holds a pointer
        // to it.
        if (m_SteamAPIWarningMessageHook == null)
        {
            // Set up our callback to receive warning messages from Steam.
            // You must launch with "-debug_steamapi" in the launch args to receive warnings.
            m_SteamAPIWarningMessageHook = new SteamAPIWarningMessageHook_t(SteamAPIDebugTextHook);
            SteamClient.SetWarningMessageHook(m_SteamAPIWarningMessageHook);
        }
    }

    // OnApplicationQuit gets called too early to shutdown the SteamAPI.
    // Because the SteamManager should be persistent and never disabled or destroyed we can shutdown the SteamAPI here.
    // Thus it is not recommended to perform any Steam work in OnDisable or OnDestroy.
    void OnDestroy()
    {
        // A duplicate rejected in Awake must not shut down the API owned by the registered
        // instance.
        if (s_instance != this)
        {
            return;
        }
        s_instance = null;

        if (!m_bInitialized)
        {
            return;
        }

        SteamAPI.Shutdown();
    }

    void Update()
    {
        if (!m_bInitialized)
        {
            return;
        }

        // Run Steam client callbacks
        SteamAPI.RunCallbacks();
    }
}
