/*
 * At start, switches the attached camera to depth texture rendering if it has no depth mode yet.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class EnableCameraDepthInForward: MonoBehaviour
{
	private void Start()
	{
		Set();
	}

	private void Set()
	{
		if (this.camera.depthTextureMode == DepthTextureMode.None)
		{
			this.camera.depthTextureMode = DepthTextureMode.Depth;
		}
	}
}
