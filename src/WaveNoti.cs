/*
 * Plays a notice showing the selected plane's girl texture. ShowNoti enables and plays the
 * animated object, and Update deactivates it once its Animation stops, so each call replays it
 * from a hidden state.
 */
using UnityEngine;

public class WaveNoti : MonoBehaviour {
	public UITexture GirlTexture;
	public GameObject animObj;
	// Use this for initialization
	void Start () {
		animObj.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if ( animObj.activeSelf == true && !animObj.GetComponent<Animation>().isPlaying ) {
			animObj.SetActive(false);	
		}	
	}

	public void ShowNoti(int current, int total) {
		int girl = PlayerPlanes.Instance.planes[PlayerPlanes.Instance.SelectedPlaneIdx].Idx;
		GirlTexture.mainTexture = ResourceManager.Instance.LoadGirlTexture (girl);

		animObj.SetActive (true);
		animObj.GetComponent<Animation>().Play();
	}
}
