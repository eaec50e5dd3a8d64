// One of the game's three scrolling background sections: shows its BackgroundData texture
// and moves down the screen (+z); past the bottom it jumps back behind the other two and takes the next
// data from the BackgroundManager.
using UnityEngine;

public class Background : MonoBehaviour
{
	public Renderer view;
	public float length = 10f;

	public void Init(int index, BackgroundData data)
	{
		transform.localPosition = new Vector3(0, 0, -index * length);
		SetData(data);
	}

	public void Move(float delta, float speed)
	{
		transform.localPosition += new Vector3(0, 0, delta * speed);
		if (transform.localPosition.z > length)
		{
			transform.localPosition -= new Vector3(0, 0, 3 * length);
			SetData(BackgroundManager.Instance.NextData);
		}
	}

	void SetData(BackgroundData data)
	{
		view.material.mainTexture = data.texture;
	}
}
