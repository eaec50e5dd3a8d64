/*
 * Reactivates every cached Transform, this object included, each time the object is enabled.
 */
using UnityEngine;

public class ActiveSelf : MonoBehaviour {

UnityEngine.Transform[] childs;
	// Use this for initialization
	void Awake () {
        // Cached once; by default this skips children inactive at Awake.
        childs = GetComponentsInChildren<UnityEngine.Transform>();

	}
	void OnEnable()
	{
		for(int i=0; i<childs.Length;i++)
			{
				childs[i].gameObject.SetActive(true);

			}
		print(childs.Length + "@@@@@@@");
	}
}
