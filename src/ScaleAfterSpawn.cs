using UnityEngine;

public class ScaleAfterSpawn : MonoBehaviour 
{
	public Vector3 initScale = Vector3.one;
	public Vector3 scaleSpeed = Vector3.one;

	// Use this for initialization
	void OnSpawned() {
		transform.localScale = initScale;
	}

	// Update is called once per frame
	void Update() {
		if (PatternManager.Instance.NowPause)
			return;

		// Grows linearly by scaleSpeed per second and stops while the pattern is paused.
		transform.localScale = transform.localScale + scaleSpeed * Time.deltaTime;
	}
}
