using UnityEngine;

public class sound_delay : MonoBehaviour {


	
	// Use this for initialization
	void Start () {

		// The delay is counted in samples at 44.1 kHz, so 100200 is about 2.27 seconds.
		audio.Play(100200);

	}
	
		
	
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
}
