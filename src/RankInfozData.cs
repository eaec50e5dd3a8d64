/*
 * One rank row of eight private serialized int fields, each behind a property whose getter returns
 * the field and whose setter stores the value with no check. Every value starts at 0 on a new
 * instance.
 */
using System;
using UnityEngine;

[Serializable]
public class RankInfozData
{
	[SerializeField]
	private int nidx;

	[SerializeField]
	private int nmaxhavebuddy;

	[SerializeField]
	private int nmaxhavecard;

	[SerializeField]
	private int nmaxstp;

	/// <summary>
	/// nneedexp and ntotalexp are kept as separate fields. The class derives neither from the
	/// other, so editing one leaves the other as it was.
	/// </summary>
	[SerializeField]
	private int nneedexp;

	[SerializeField]
	private int nrank;

	[SerializeField]
	private int nrankfp;

	[SerializeField]
	private int ntotalexp;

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
	public int nMaxHaveBuddy
	{
		get
		{
			return nmaxhavebuddy;
		}
		set
		{
			nmaxhavebuddy = value;
		}
	}

	[ExposeProperty]
	public int nMaxHaveCard
	{
		get
		{
			return nmaxhavecard;
		}
		set
		{
			nmaxhavecard = value;
		}
	}

	[ExposeProperty]
	public int nMaxSTP
	{
		get
		{
			return nmaxstp;
		}
		set
		{
			nmaxstp = value;
		}
	}

	[ExposeProperty]
	public int nNeedExp
	{
		get
		{
			return nneedexp;
		}
		set
		{
			nneedexp = value;
		}
	}

	[ExposeProperty]
	public int nRank
	{
		get
		{
			return nrank;
		}
		set
		{
			nrank = value;
		}
	}

	[ExposeProperty]
	public int nRankFP
	{
		get
		{
			return nrankfp;
		}
		set
		{
			nrankfp = value;
		}
	}

	[ExposeProperty]
	public int nTotalExp
	{
		get
		{
			return ntotalexp;
		}
		set
		{
			ntotalexp = value;
		}
	}
}
