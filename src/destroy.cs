using UnityEngine;

public class destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
		// Removes this object ten seconds after it starts, whatever else happens.
		Destroy(this.gameObject,10);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
