// The game's sprite-font label: one sprite per character, named prefix + character (e.g. num_red_7).
using System.Collections.Generic;
using UnityEngine;

public class UISpriteLabel : MonoBehaviour
{
	public string prefix = string.Empty;
	public UISprite Template;
	public float Spacing = 20f;

	/// <summary>
	/// These are clones of Template, made on demand and reused by later calls. The list never
	/// shrinks, so a shorter text leaves the unused clones hidden.
	/// </summary>
	List<UISprite> sprites = new List<UISprite>();

	public void SetText(string text)
	{
		for (int i = 0; i < text.Length; i++)
		{
			if (i >= sprites.Count)
			{
				UISprite s = Instantiate(Template.gameObject).GetComponent<UISprite>();
				s.transform.parent = transform;
				s.transform.localScale = Vector3.one;
				sprites.Add(s);
			}
			sprites[i].spriteName = prefix + text[i];
			// Centres the row on the label: for "123" with Spacing 20, the x positions are -20, 0
			// and 20.
			sprites[i].transform.localPosition = new Vector3((i - (text.Length - 1) * 0.5f) * Spacing, 0f, 0f);
			sprites[i].gameObject.SetActive(true);
		}
		for (int i = text.Length; i < sprites.Count; i++)
			sprites[i].gameObject.SetActive(false);
		// Each clone is switched on by itself, so hiding Template here leaves only the clones
		// visible.
		Template.gameObject.SetActive(false);
	}
}
