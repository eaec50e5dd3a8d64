using UnityEngine;

// The battle scene "Game".
public static partial class Scenes
{
    static void RegisterGame()
    {
    }
}
