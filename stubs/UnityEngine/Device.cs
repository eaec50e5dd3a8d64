// Stand-in for Unity's device-facing classes (Screen, Input, SystemInfo, Profiler, Handheld, GUI) and platform enums: plain values, no window or input device.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXPlayer = 1, WindowsPlayer = 2, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

    public enum NetworkReachability { NotReachable = 0, ReachableViaCarrierDataNetwork = 1, ReachableViaLocalAreaNetwork = 2 }

    public enum KeyCode
    {
        None = 0, Escape = 27,
        Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Mouse0 = 323, Mouse1 = 324, Mouse2 = 325
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    // A portrait phone screen.
    public static class Screen
    {
        public static int width { get; internal set; } = 720;
        public static int height { get; internal set; } = 1280;
        public static float dpi { get { return 320f; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public struct Touch
    {
        public Vector2 position { get; set; }
    }

    // No input device: keys, buttons and touches are only those a test puts in the public sets and list. A key held
    // in one frame and not in the next is released in that next frame; as in Unity, the first touch is also mouse
    // button 0 (down in the frame it begins, up in the frame it ends) and the mouse position.
    public static class Input
    {
        public static readonly HashSet<KeyCode> HeldKeys = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> PressedKeys = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> ReleasedKeys = new HashSet<KeyCode>();
        public static readonly List<Touch> Touches = new List<Touch>();
        static readonly HashSet<KeyCode> heldBefore = new HashSet<KeyCode>();
        static int touchesBefore;
        static Vector3 mouse;

        public static Vector3 mousePosition { get { return Touches.Count > 0 ? (Vector3)Touches[0].position : mouse; } set { mouse = value; } }
        public static int touchCount { get { return Touches.Count; } }

        // The host's frame ends: what is held and touched now is what the next frame compares with.
        internal static void EndFrame()
        {
            heldBefore.Clear();
            heldBefore.UnionWith(HeldKeys);
            touchesBefore = Touches.Count;
        }

        public static Touch GetTouch(int index) { return Touches[index]; }
        public static bool GetKey(KeyCode key) { return HeldKeys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return PressedKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return ReleasedKeys.Contains(key) || heldBefore.Contains(key) && !HeldKeys.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button) || button == 0 && Touches.Count > 0; }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button) || button == 0 && Touches.Count > 0 && touchesBefore == 0; }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button) || button == 0 && Touches.Count == 0 && touchesBefore > 0; }

        // No mouse moves, so every axis rests at 0.
        public static float GetAxis(string axisName) { return 0f; }
    }

    public static class Handheld
    {
        public static void Vibrate() { }
    }

    public static class SystemInfo
    {
        static string uniqueId;

        // A hex digest of this machine's id (or of the GAME_DEVICE_ID setting, to stand in for another device), stable across runs.
        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId == null)
                {
                    string seed = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                    if (string.IsNullOrEmpty(seed)) seed = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : Environment.MachineName;
                    uniqueId = Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(seed))).ToLowerInvariant();
                }
                return uniqueId;
            }
        }

        public static string deviceModel { get { return Environment.MachineName; } }
        public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
        public static string processorType { get { return RuntimeInformation.ProcessArchitecture + " x" + Environment.ProcessorCount; } }
    }

    // Memory figures come from the .NET garbage collector and the process.
    public static class Profiler
    {
        public static bool enabled { get; set; }
        public static uint usedHeapSize { get { return (uint)Math.Min(Environment.WorkingSet, uint.MaxValue); } }
        public static uint GetMonoHeapSize() { return (uint)Math.Min(Math.Max(GC.GetGCMemoryInfo().HeapSizeBytes, GC.GetTotalMemory(false)), uint.MaxValue); }
        public static uint GetMonoUsedSize() { return (uint)Math.Min(GC.GetTotalMemory(false), uint.MaxValue); }
    }

    // Immediate-mode GUI draws nothing, so no button is ever clicked.
    public static class GUI
    {
        public static void Label(Rect position, string text) { }
        public static bool Button(Rect position, string text) { return false; }
    }
}
