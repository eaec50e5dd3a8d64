using UnityEngine;

public class BillBoard : MonoBehaviour {

	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		// Copies the camera's rotation instead of turning toward its position, so every billboard
		// stays parallel.
		transform.rotation = Camera.main.transform.rotation;
		
	}
	
	
}
