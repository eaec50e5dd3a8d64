using UnityEngine;

// The dev and test scenes, each started by name with --scene.
public static partial class Scenes
{
    static void RegisterDev()
    {
    }
}
