// The game's DebugEx logger: plain and formatted messages through UnityEngine.Debug.
using UnityEngine;

public static class DebugEx
{
    public static void Log(object message) { Debug.Log(message); }
    public static void LogWarning(object message) { Debug.LogWarning(message); }
    public static void LogError(object message) { Debug.LogError(message); }

    public static void LogF(string format, params object[] args) { Debug.Log(string.Format(format, args)); }
    public static void LogWarningF(string format, params object[] args) { Debug.LogWarning(string.Format(format, args)); }
    public static void LogErrorF(string format, params object[] args) { Debug.LogError(string.Format(format, args)); }

    /// <summary>
    /// Logs one value being watched.
    /// </summary>
    public static void Var(object value) { Debug.Log(value); }
}
