/*
 * Holds one row of up to five pooled card items, laid out side by side under the row. Init spawns
 * the cards from the owning list's pool and remembers that pool. Reset returns the cards to the
 * pool and empties the slots.
 */
using UnityEngine;

public class PlayingCardz5Item : MonoBehaviour
{
	public const int numCardInRow = 5;
	/// <summary>
	/// Slots stay null until Init fills them, and Reset sets them back to null.
	/// </summary>
	PlayingCardItem[] playingCardItem = new PlayingCardItem[numCardInRow];
	SpawnPool pool;
	const float sizeCardX = 128;
	const float sizeCardY = 190;

	void Awake()
	{
		for (int i = 0; i < numCardInRow; i++)
		{
			playingCardItem[i] = null;
		}
	}

	// Use this for initialization
	void Start ()
	{}
	
	// Update is called once per frame
	void Update ()
	{}

	public void Reset()
	{
		for (int i = 0; i < numCardInRow; i++)
		{
			if (playingCardItem[i] != null)
			{
				// The pool is only used for filled slots, and slots are only filled by Init after
				// it sets pool.
				pool.Despawn(playingCardItem[i].transform);
			}
			playingCardItem[i] = null;
		}
	}

	public void Init(PlayingCardListUI2 playingCardList2, int numCardz, int[] key, PlayingCardInfozData[] cardData, int[] exp)
	{
		if (playingCardList2 == null)
		{
			return;
		}
		if (numCardz <= 0)
		{
			return;
		}
		// Clamps the count to the smallest of the row size, the request and all three array
		// lengths. For example, a request of 8 with 6-element arrays gives 5.
		numCardz = Mathf.Min(numCardInRow, Mathf.Min(numCardz, Mathf.Min(key.Length, Mathf.Min(cardData.Length, exp.Length))));
		pool = playingCardList2.pool;

		for (int i = 0; i < numCardz; i++)
		{
			Transform t = playingCardList2.pool.Spawn(playingCardList2.PlayingCardItemPrefab);
			t.localScale = Vector3.one;
			PlayingCardz5Item playingCardz5Item = t.GetComponent<PlayingCardz5Item>();
			playingCardItem[i] = t.GetComponent<PlayingCardItem>();
			if (playingCardItem[i] != null)
			{
				playingCardItem[i].Init(key[i], cardData[i], exp[i], false);
				playingCardItem[i].transform.parent = transform;
				// Centres the row on slot 2: slots 0 to 4 sit at x = -256, -128, 0, 128 and 256.
				playingCardItem[i].transform.localPosition = new Vector3(sizeCardX * (i - 2), 0, 0);
			}
		}
	}

	// out of range -> return null
	public PlayingCardItem GetPlayingCardItem(int idx)
	{
		if ( (idx<0) || (idx>=numCardInRow) )
		{
			return null;
		}
		return playingCardItem[idx];
	}
}
