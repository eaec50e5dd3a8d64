/*
 * Waits delay seconds, then launches the object once with a randomized push tilted upward. After
 * that it adds a weak constant downward force. Three seconds later it starts fading the particle
 * start size and alpha, and it destroys the object after seven.
 */
using UnityEngine;

public class smoke_force : MonoBehaviour {

	void explo()
	{
		expl=true;
		transform.eulerAngles=new Vector3(Random.Range(-50f,-85f),Random.Range(-180f,180f),0);
		rigidbody.AddRelativeForce(Vector3.forward*50*force_k*Random.Range(0.9f,1.1f));
	}

	float t1 =0;
	float t=0;

	public float delay=0.7f;
	public float force_k = 1;

	bool expl=false;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	

	t1=t1+Time.deltaTime;


		if(t1>=delay)
		{
			t=t+Time.deltaTime;

			if(t>3)
			{	
				print(particleSystem.startSize);
				// Each frame closes a thirtieth of the gap to zero, so size shrinks geometrically.
				particleSystem.startSize+=(0-particleSystem.startSize)/(30);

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


			rigidbody.AddForce(-Vector3.up/4);
		}

	}
}
