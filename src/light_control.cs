using UnityEngine;

public class light_control : MonoBehaviour {

	float t=0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		t=t+Time.deltaTime;


		if(t>0.5f)
		{	
			// After half a second, each frame moves intensity a hundredth of the way to zero.
			light.intensity+=(0-light.intensity)/100;
		}
	
	}
}
