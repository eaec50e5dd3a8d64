// The game's scrolling background asset: the textures of a stage background in order, with
// the scroll speed and how many times the sequence repeats.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BackgroundData
{
	public Texture texture;
}

public class BackgroundAsset : ScriptableObject
{
	public float speed = 1f;
	public int repeatCount = 1;
	public List<BackgroundData> listBackgroundData = new List<BackgroundData>();
}
