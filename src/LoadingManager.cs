/*
 * Runs a loading screen that waits until GlobalVariables reports loading done, then asks for a
 * touch. After the touch it fades the sprites, moves the object down and then up, and loads the
 * "Game" scene two seconds later. Every frame, Jitting rocks the local z between low and high and
 * now and then shakes x and y slightly; the vertical offset comes from position, which only the
 * GameStart state changes.
 */
using System;
using UnityEngine;

public class LoadingManager : MonoBehaviour
{
	public enum eLoadingState : int
	{
		Doing	= 0,
		Done,
		GameStart,
		Count
	}
	
	const float		speed		= 0.05f;
	const float		vibration	= 0.003f;
	
	public UILabel	label;
	public UISprite	last;
	public UISprite	attack;

	Transform		tm;
	Vector3			currentPosition;

	float			delta;
	float			high		= 1.025f;
	float			low			= 0.975f;
	
	float			position;
	float			vibrate		= 5f;
	
	float			startTime;
	
	eLoadingState	state;

	// Use this for initialization
	void Start()
	{
		state					= LoadingManager.eLoadingState.Doing;
		
		tm						= transform;
		currentPosition			= tm.localPosition;
		delta					= -speed;

		label.text = "NOW\nLOADING";
	}
	
	// Update is called once per frame
	void Update()
	{
		float					dt			= Time.deltaTime;

		switch (state)
		{
		case eLoadingState.Doing:
			if(GlobalVariables.Instance.IsLoaded)
			{
				state = eLoadingState.Done;
				label.text = "TOUCH\nTO\nSTART";
			}
			break;
		case eLoadingState.Done:
			// Alpha follows the z sweep: high minus low is 0.05, the same as speed, so z=0.975
			// gives 0, z=1.0 gives 0.5 and z=1.025 gives 1, which makes the label pulse.
			label.color = new Color(1f, 1f, 1f, (currentPosition.z-low) / speed);
			if(Input.GetKey(KeyCode.Mouse0))
			{
				state = eLoadingState.GameStart;
			}
			break;
		case eLoadingState.GameStart:
			startTime += dt;
			// Setting vibrate to 0 each frame makes it slightly negative inside Jitting, so the
			// object keeps shaking during the whole start sequence.
			vibrate = 0f;

			if(startTime < 1f)
			{
				// Alpha starts at 0.5 and reaches 0 when startTime reaches 0.5 seconds.
				Color				color		= new Color(1f, 1f, 1f, 0.5f - startTime);
			
				label.color			= color;
				last.color			= color;
				attack.color		= color;
			
				position			-= 0.25f * dt;
			}
			else if(startTime < 2f)
			{
				// The upward speed grows with time: at startTime 1.5 it is 2.5 units per second.
				position			+= (1f + startTime) * dt;
			}
			else
			{
				Application.LoadLevel("Game");
			}
			break;
		}

		Jitting(dt);
	}

	void Jitting(float dt)
	{
		if(delta > 0f && currentPosition.z > high)
		{
			delta = -speed;
		}
		else if(delta < 0f && currentPosition.z < low)
		{
			delta = speed;
		}
		currentPosition.z	+= delta * dt;

		vibrate -= dt;
		// vibrate counts down a random 4 to 10 seconds; between 0 and -0.5 the object shakes, and
		// after half a second of shaking a new wait is picked.
		if(vibrate < -0.5f)
		{
			vibrate = UnityEngine.Random.Range(4f, 10f);
		}
		else if(vibrate < 0f)
		{
			currentPosition.Set(0f + UnityEngine.Random.Range(-vibration, vibration), position + UnityEngine.Random.Range(-vibration, vibration), currentPosition.z);
		}
		else
		{
			currentPosition.Set(0f, position + 0f, currentPosition.z);
		}
		
		tm.localPosition	= currentPosition;
	}
}
