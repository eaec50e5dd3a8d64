/*
 * Test driver for one EnemyFormationWave: Start waits frame by frame until global data has loaded,
 * then initializes the wave and preloads enemies, and only then does Update advance it.
 */
using UnityEngine;
using System.Collections;

public class PoolTest : MonoBehaviour {

    public EnemyFormationWave wave;

    private bool isReady;

	// Use this for initialization
	IEnumerator Start () {

        GlobalVariables.CheckExist();
        while (!GlobalVariables.Instance.IsLoaded)
        {
            yield return null;
        }

        wave.Init();
        wave.PreLoadEnemies();
        isReady = true;
    }
	
	// Update is called once per frame
	void Update () {

        // Skips updates until the coroutine in Start has finished.
        if (!isReady)
        {
            return;
        }

        wave.UpdateWave(Time.deltaTime);
	
	}
}
