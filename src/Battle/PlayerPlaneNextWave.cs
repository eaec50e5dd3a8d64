// The game's wave-change flight of a resting squad plane: during the transition window the
// plane dips back from its slot and returns to it, in step with the faster scroll.
using System.Collections;
using UnityEngine;

public class PlayerPlaneNextWave : MonoBehaviour
{
	static readonly float DipDistance = 0.3f;

	Vector3 slotPosition;
	float startTime;
	float endTime;

	public void SetPosition(Vector3 position)
	{
		slotPosition = position;
	}

	//! The flight runs from start to end seconds after NextWave starts
	public void timeClamp(int start, float end)
	{
		startTime = start;
		endTime = end;
	}

	public IEnumerator NextWave()
	{
		if (startTime > 0) yield return new WaitForSeconds(startTime);
		float duration = endTime - startTime;
		for (float t = 0f; t < duration; t += Time.deltaTime)
		{
			// The plane flying under the player stays with it.
			if (transform.parent == null || transform.parent.GetComponent<Player>() == null)
				transform.localPosition = slotPosition + new Vector3(0, 0, Mathf.Sin(Mathf.PI * t / duration) * DipDistance);
			yield return null;
		}
		if (transform.parent == null || transform.parent.GetComponent<Player>() == null)
			transform.localPosition = slotPosition;
	}
}
