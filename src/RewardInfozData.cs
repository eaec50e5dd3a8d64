/*
 * One reward row: six numbered slots, 0 through 5, each split across an amount, an index, an index
 * type and a probability field, followed by rank experience, retry costs and several text columns.
 * Every field is a private serialized value behind a property whose getter returns it and whose
 * setter stores the value unchanged. The class does no lookup, sum or random choice itself.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardInfozData
{
	/// <summary>
	/// The slot number is the trailing digit shared across four field families, so slot 3 means
	/// nAmount3, nIdx3, nIdxType3 and nProbability3. With no array, code that walks the slots must
	/// list all six by hand. A slot it skips keeps whatever was stored, which is 0 on a new
	/// instance.
	/// </summary>
	[SerializeField]
	private int namount0;

	[SerializeField]
	private int namount1;

	[SerializeField]
	private int namount2;

	[SerializeField]
	private int namount3;

	[SerializeField]
	private int namount4;

	[SerializeField]
	private int namount5;

	/// <summary>
	/// As in the raid row, the gift title and description appear both as int fields here and as
	/// strings further down, with no link kept between the two forms.
	/// </summary>
	[SerializeField]
	private int ngiftdescidx;

	[SerializeField]
	private int ngifttitleidx;

	/// <summary>
	/// nidx has no digit and is a separate field from nidx0 through nidx5, so nIdx and nIdx0 read
	/// and write different values.
	/// </summary>
	[SerializeField]
	private int nidx;

	[SerializeField]
	private int nidx0;

	[SerializeField]
	private int nidx1;

	[SerializeField]
	private int nidx2;

	[SerializeField]
	private int nidx3;

	[SerializeField]
	private int nidx4;

	[SerializeField]
	private int nidx5;

	[SerializeField]
	private int nidxtype0;

	[SerializeField]
	private int nidxtype1;

	[SerializeField]
	private int nidxtype2;

	[SerializeField]
	private int nidxtype3;

	[SerializeField]
	private int nidxtype4;

	[SerializeField]
	private int nidxtype5;

	/// <summary>
	/// Probabilities are plain ints with no scale, normalisation or total enforced here, so the six
	/// slots can add up to any number, including 0. Code that draws from them must handle whatever
	/// total it finds.
	/// </summary>
	[SerializeField]
	private int nprobability0;

	[SerializeField]
	private int nprobability1;

	[SerializeField]
	private int nprobability2;

	[SerializeField]
	private int nprobability3;

	[SerializeField]
	private int nprobability4;

	[SerializeField]
	private int nprobability5;

	[SerializeField]
	private int nrankexp;

	/// <summary>
	/// Retry costs in cash and ghem are two independent fields, and neither is derived from the
	/// other.
	/// </summary>
	[SerializeField]
	private int nretrycash;

	[SerializeField]
	private int nretryghem;

	/// <summary>
	/// szdesc_idx and szname_idx are strings even though their names end in idx, unlike the int
	/// nName_Idx columns in the other row classes. Anything that parses them as numbers must handle
	/// text that does not parse, and null on a new instance.
	/// </summary>
	[SerializeField]
	private string szdesc_idx;

	[SerializeField]
	private string szdesc_kr;

	[SerializeField]
	private string szgiftdesc;

	[SerializeField]
	private string szgifttitle;

	[SerializeField]
	private string szname_idx;

	[SerializeField]
	private string szname_kr;

	[ExposeProperty]
	public int nAmount0
	{
		get
		{
			return namount0;
		}
		set
		{
			namount0 = value;
		}
	}

	[ExposeProperty]
	public int nAmount1
	{
		get
		{
			return namount1;
		}
		set
		{
			namount1 = value;
		}
	}

	[ExposeProperty]
	public int nAmount2
	{
		get
		{
			return namount2;
		}
		set
		{
			namount2 = value;
		}
	}

	[ExposeProperty]
	public int nAmount3
	{
		get
		{
			return namount3;
		}
		set
		{
			namount3 = value;
		}
	}

	[ExposeProperty]
	public int nAmount4
	{
		get
		{
			return namount4;
		}
		set
		{
			namount4 = value;
		}
	}

	[ExposeProperty]
	public int nAmount5
	{
		get
		{
			return namount5;
		}
		set
		{
			namount5 = value;
		}
	}

	[ExposeProperty]
	public int nGiftDescIdx
	{
		get
		{
			return ngiftdescidx;
		}
		set
		{
			ngiftdescidx = value;
		}
	}

	[ExposeProperty]
	public int nGiftTitleIdx
	{
		get
		{
			return ngifttitleidx;
		}
		set
		{
			ngifttitleidx = value;
		}
	}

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
	public int nIdx0
	{
		get
		{
			return nidx0;
		}
		set
		{
			nidx0 = value;
		}
	}

	[ExposeProperty]
	public int nIdx1
	{
		get
		{
			return nidx1;
		}
		set
		{
			nidx1 = value;
		}
	}

	[ExposeProperty]
	public int nIdx2
	{
		get
		{
			return nidx2;
		}
		set
		{
			nidx2 = value;
		}
	}

	[ExposeProperty]
	public int nIdx3
	{
		get
		{
			return nidx3;
		}
		set
		{
			nidx3 = value;
		}
	}

	[ExposeProperty]
	public int nIdx4
	{
		get
		{
			return nidx4;
		}
		set
		{
			nidx4 = value;
		}
	}

	[ExposeProperty]
	public int nIdx5
	{
		get
		{
			return nidx5;
		}
		set
		{
			nidx5 = value;
		}
	}

	[ExposeProperty]
	public int nIdxType0
	{
		get
		{
			return nidxtype0;
		}
		set
		{
			nidxtype0 = value;
		}
	}

	[ExposeProperty]
	public int nIdxType1
	{
		get
		{
			return nidxtype1;
		}
		set
		{
			nidxtype1 = value;
		}
	}

	[ExposeProperty]
	public int nIdxType2
	{
		get
		{
			return nidxtype2;
		}
		set
		{
			nidxtype2 = value;
		}
	}

	[ExposeProperty]
	public int nIdxType3
	{
		get
		{
			return nidxtype3;
		}
		set
		{
			nidxtype3 = value;
		}
	}

	[ExposeProperty]
	public int nIdxType4
	{
		get
		{
			return nidxtype4;
		}
		set
		{
			nidxtype4 = value;
		}
	}

	[ExposeProperty]
	public int nIdxType5
	{
		get
		{
			return nidxtype5;
		}
		set
		{
			nidxtype5 = value;
		}
	}

	[ExposeProperty]
	public int nProbability0
	{
		get
		{
			return nprobability0;
		}
		set
		{
			nprobability0 = value;
		}
	}

	[ExposeProperty]
	public int nProbability1
	{
		get
		{
			return nprobability1;
		}
		set
		{
			nprobability1 = value;
		}
	}

	[ExposeProperty]
	public int nProbability2
	{
		get
		{
			return nprobability2;
		}
		set
		{
			nprobability2 = value;
		}
	}

	[ExposeProperty]
	public int nProbability3
	{
		get
		{
			return nprobability3;
		}
		set
		{
			nprobability3 = value;
		}
	}

	[ExposeProperty]
	public int nProbability4
	{
		get
		{
			return nprobability4;
		}
		set
		{
			nprobability4 = value;
		}
	}

	[ExposeProperty]
	public int nProbability5
	{
		get
		{
			return nprobability5;
		}
		set
		{
			nprobability5 = value;
		}
	}

	[ExposeProperty]
	public int nRankEXP
	{
		get
		{
			return nrankexp;
		}
		set
		{
			nrankexp = value;
		}
	}

	[ExposeProperty]
	public int nRetryCash
	{
		get
		{
			return nretrycash;
		}
		set
		{
			nretrycash = value;
		}
	}

	[ExposeProperty]
	public int nRetryGhem
	{
		get
		{
			return nretryghem;
		}
		set
		{
			nretryghem = value;
		}
	}

	[ExposeProperty]
	public string szDesc_Idx
	{
		get
		{
			return szdesc_idx;
		}
		set
		{
			szdesc_idx = value;
		}
	}

	[ExposeProperty]
	public string szDesc_kr
	{
		get
		{
			return szdesc_kr;
		}
		set
		{
			szdesc_kr = value;
		}
	}

	[ExposeProperty]
	public string szGiftDesc
	{
		get
		{
			return szgiftdesc;
		}
		set
		{
			szgiftdesc = value;
		}
	}

	[ExposeProperty]
	public string szGiftTitle
	{
		get
		{
			return szgifttitle;
		}
		set
		{
			szgifttitle = value;
		}
	}

	[ExposeProperty]
	public string szName_Idx
	{
		get
		{
			return szname_idx;
		}
		set
		{
			szname_idx = value;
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
