// Stand-in for Steamworks.NET: no Steam client is running, so the API never initialises and the game's own licence check stays in force.
using System.Text;

namespace Steamworks
{
    public delegate void SteamAPIWarningMessageHook_t(int nSeverity, StringBuilder pchDebugText);

    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    public struct CSteamID
    {
        public ulong m_SteamID;
    }

    /// <summary>The managed wrapper matches itself, so both self-tests pass.</summary>
    public static class Packsize
    {
        public static bool Test() { return true; }
    }

    public static class DllCheck
    {
        public static bool Test() { return true; }
    }

    public static class SteamAPI
    {
        /// <summary>No Steam client is there to relaunch the game through.</summary>
        public static bool RestartAppIfNecessary(AppId_t unOwnAppID) { return false; }

        /// <summary>Fails: there is no running Steam client to connect to.</summary>
        public static bool Init() { return false; }

        public static void RunCallbacks() { }

        public static void Shutdown() { }
    }

    public static class SteamClient
    {
        public static void SetWarningMessageHook(SteamAPIWarningMessageHook_t pFunction) { }
    }

    public static class SteamUser
    {
        /// <summary>No one is logged on: the nil id.</summary>
        public static CSteamID GetSteamID() { return new CSteamID(); }

        /// <summary>No session, so no ticket bytes are written.</summary>
        public static void GetAuthSessionTicket(byte[] pTicket, int cbMaxTicket, out uint pcbTicket)
        {
            pcbTicket = 0;
        }
    }
}
