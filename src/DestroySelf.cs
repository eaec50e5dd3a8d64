/*
 * Deactivates its object, rather than destroying it, once more than timeout seconds have passed
 * while active.
 */
using UnityEngine;

public class DestroySelf : MonoBehaviour {
private float time = 0.0f;
public float timeout = 0.5f;
	
	// Update is called once per frame
	void Update () {

        time += Time.deltaTime;
 
        if (time > timeout)
        {
            // Reset so a reactivated object counts from zero again.
            time = 0.0f;
            
			gameObject.SetActive(false);
        }
	}
	
	public void SetTimeOut(float t)
	{
		timeout = t;
	}
	
	public void ResetTime()
	{
		time = 0.0f;
	}
}
