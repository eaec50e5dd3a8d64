/*
 * Scene singleton for asset checks. CheckGirlTexture waits until card data exists, then loads each
 * girl texture by card index, one per frame, and logs an error for each that comes back null.
 * StartTest returns immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TestAsset : MonoBehaviour
{
    static TestAsset __instance = null;
    public static TestAsset Instance { get { return __instance; } }

    /// <summary>
    /// i also serves as CheckGirlTexture's loop counter; Awake resets both counters.
    /// </summary>
    int i = 0;
    int j = 0;
    Texture texture;
    void Awake()
    {
        __instance = this;
        i = 0;
        j = 0;
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StartTest()
    {
        return;
    }

    IEnumerator CheckGirlTexture()
    {

        // Waits a frame at a time until the card table exists and holds at least one card.
        while (GameData.playingCards == null || GameData.playingCards.Size <= 0)
        {
            yield return new WaitForEndOfFrame();
        }

        DebugEx.Log("=======================================================================");
        DebugEx.Log("===================== Begin of CheckGirlTexture() =====================");
        DebugEx.Log("=======================================================================");
        for (i = 0; i < GameData.playingCards.Size; i++)
        {
            texture = ResourceManager.Instance.LoadGirlTexture(i);
            if (texture == null)
            {
                DebugEx.LogError(string.Format("Girl Idx = {0} : Texture error.", i));
            }
            // One load per frame spreads the cost, so N cards take about N frames.
            yield return new WaitForEndOfFrame();
        }

        DebugEx.Log("=======================================================================");
        DebugEx.Log("====================== End of CheckGirlTexture() ======================");
        DebugEx.Log("=======================================================================");

        yield return null;
    }
    
}
