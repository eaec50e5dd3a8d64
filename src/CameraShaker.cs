/*
 * Shakes the attached transform briefly when Shake is called. Update offsets it along a fixed
 * vector for twice the duration, then puts it back at the rest position captured by the first
 * Shake.
 */
using UnityEngine;

public class CameraShaker : MonoBehaviour 
{
	bool isShake;
	float startTime;
	Vector3 initPosition;

	Vector3 shakeVec = new Vector3(0.04f,-0.04f,0.04f);
	float duration = 0.05f;

	// Use this for initialization
	void Start() {
		isShake = false;
	}

	// Update is called once per frame
	void Update() {
		if (isShake) {
			float curTime = Time.realtimeSinceStartup - startTime;
			if (curTime > duration * 2) {
				isShake = false;
				this.transform.position = initPosition;
			} else {
				// At t=0.025 the sine is 1, giving the full offset. At t=0.075 it is -1, scaled to
				// -0.7, so the swing back is smaller.
				float sinTime = Mathf.Sin(Mathf.PI * curTime / duration);
				if (curTime > duration) sinTime *= 0.7f;
				this.transform.position = initPosition + shakeVec * sinTime;
			}
		}
	}

	public void Shake() {
		if (!isShake) {
			// The rest position is captured only when idle, so a Shake during a shake restarts the
			// timer without moving the rest point.
			initPosition = this.transform.position;
		}
		isShake = true;
		startTime = Time.realtimeSinceStartup;
	}
}
