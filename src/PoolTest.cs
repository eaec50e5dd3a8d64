using UnityEngine;
using System.Collections;

public class PoolTest : MonoBehaviour {

    public EnemyFormationWave wave;

	// Use this for initialization
	IEnumerator Start () {

        // The wave must not start until the global data has finished loading, so Start polls once
        // per frame until IsLoaded is true.
        GlobalVariables.CheckExist();
        while (!GlobalVariables.Instance.IsLoaded)
        {
            yield return null;
        }

        wave.Init();
        wave.PreLoadEnemies();
    }
	
	// Update is called once per frame
	void Update () {

        wave.UpdateWave(Time.deltaTime);
	
	}
}
