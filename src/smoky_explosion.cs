/*
 * After delay seconds, pushes the object once along its own forward axis with a randomized force.
 * From 0.2 seconds later it fades the particle start size and alpha every frame, and it destroys
 * the object after seven.
 */
using UnityEngine;

public class smoky_explosion : MonoBehaviour {
	
	void explo()
	{
		expl=true;
		rigidbody.AddRelativeForce(Vector3.forward*200*force_k*Random.Range(0.9f,1.1f));
	}
	
	float t1 =0;
	float t=0;

	public float delay=0;
	bool expl=false;
	public float force_k = 1;
	

	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		
		t1=t1+Time.deltaTime;
		
		
		if(t1>=delay)
		{
			t=t+Time.deltaTime;
			
			if(t>0.2f)
			{	
				print(particleSystem.startSize);
				particleSystem.startSize+=(0-particleSystem.startSize)/(30);
				
				// Alpha closes a tenth of its gap to zero each frame, while RGB stays unchanged.
				particleSystem.startColor+=(new Color(particleSystem.startColor.r,particleSystem.startColor.g,particleSystem.startColor.b,0)-particleSystem.startColor)/10;
			}
			
			if(t>7)
			{
				Destroy(this.gameObject);
			}
			
		}
	}
	
	
	
	void FixedUpdate()
	{
		if(t1>=delay)
		{			
			if(!expl)
			{
				explo();
			}
			

		}
		
	}
}
