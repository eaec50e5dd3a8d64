/*
 * One reward box row of four int fields and one string, each behind a property that returns and
 * stores the field unchanged. nidx and nrewardboxidx are separate columns, so setting one does not
 * change the other.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardBoxInfozData
{
	[SerializeField]
	private int nidx;

	[SerializeField]
	private int nname_idx;

	[SerializeField]
	private int nplayingcardidx;

	[SerializeField]
	private int nrewardboxidx;

	[SerializeField]
	private string szname_kr;

	[ExposeProperty]
	public int nIdx
	{
		get
		{
			return nidx;
		}
		set
		{
			nidx = value;
		}
	}

	[ExposeProperty]
	public int nName_Idx
	{
		get
		{
			return nname_idx;
		}
		set
		{
			nname_idx = value;
		}
	}

	[ExposeProperty]
	public int nPlayingCardIdx
	{
		get
		{
			return nplayingcardidx;
		}
		set
		{
			nplayingcardidx = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxIdx
	{
		get
		{
			return nrewardboxidx;
		}
		set
		{
			nrewardboxidx = value;
		}
	}

	[ExposeProperty]
	public string szName_kr
	{
		get
		{
			return szname_kr;
		}
		set
		{
			szname_kr = value;
		}
	}
}
