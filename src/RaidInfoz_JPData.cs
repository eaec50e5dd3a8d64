/*
 * Holds one record of raid settings as a flat set of private serialized integer and string fields.
 * Each field is mirrored by a public read-write property of the same name in mixed case. Unity
 * saves the private fields because they carry SerializeField, so values persist whenever an
 * instance is held by a serialized Unity object, while other code goes through the properties. No
 * member checks, converts or derives anything: each getter returns its field and each setter
 * overwrites it. Reward settings repeat as parallel groups told apart by a prefix, a suffix or a
 * trailing digit, kept as separate fields rather than arrays.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable lets Unity store instances inline inside another serialized object or array. The
/// class does not derive from UnityEngine.Object, so it cannot be saved as an asset by itself and
/// gets no Unity lifecycle callbacks.
/// </summary>
[Serializable]
public class RaidInfoz_JPData
{
	/// <summary>
	/// Unity matches stored data to these lower-case field names, not to the properties. Renaming a
	/// field therefore loses its saved value on the next load unless the old name is mapped, while
	/// renaming only a property keeps the data. Every int here starts at 0 on a new instance, so 0
	/// is what a reader sees for any column never filled.
	/// </summary>
	[SerializeField]
	private int nbosshp;

	[SerializeField]
	private int nconstclearmissionidx;

	[SerializeField]
	private int nconstrank;

	[SerializeField]
	private int ndifficulty;

	[SerializeField]
	private int nexp;

	/// <summary>
	/// nfailexp and nfail_exp are two separate fields, as are nfailghem and nfail_ghem, with
	/// properties nFailExp and nFail_Exp, nFailGhem and nFail_Ghem. Writing one leaves the other
	/// unchanged, so code has to read the one its data source fills.
	/// </summary>
	[SerializeField]
	private int nfailexp;

	[SerializeField]
	private int nfailghem;

	/// <summary>
	/// The fail_, first_, la_ and part_ prefixes each mark a group of cash, exp and ghem amounts
	/// plus a reward count and an index. The part_ group names its index rewardidx instead of
	/// rewardinfoidx, so its property is nPart_RewardIdx. Nothing ties a count to its index, so
	/// code that fills one group should set all five fields together.
	/// </summary>
	[SerializeField]
	private int nfail_cash;

	[SerializeField]
	private int nfail_exp;

	[SerializeField]
	private int nfail_ghem;

	[SerializeField]
	private int nfail_numrewardcount;

	[SerializeField]
	private int nfail_rewardinfoidx;

	[SerializeField]
	private int nfirst_cash;

	[SerializeField]
	private int nfirst_exp;

	[SerializeField]
	private int nfirst_ghem;

	[SerializeField]
	private int nfirst_numrewardcount;

	[SerializeField]
	private int nfirst_rewardinfoidx;

	[SerializeField]
	private int nfriendshiprewarditemidx;

	[SerializeField]
	private int nfriendshiprewardmaxpercent;

	[SerializeField]
	private int nfriendshiprewardperratio;

	[SerializeField]
	private int nghem;

	/// <summary>
	/// The gift title and description are held both as int fields here and as the szgifttitle and
	/// szgiftdesc strings further down. The class keeps no link between them, so updating one form
	/// leaves the other as it was.
	/// </summary>
	[SerializeField]
	private int ngiftdescidx;

	[SerializeField]
	private int ngifttitleidx;

	[SerializeField]
	private int nidx;

	/// <summary>
	/// Stored as an int rather than a bool, so any number, not only 0 or 1, round-trips unchanged.
	/// Each reader decides how to treat values other than those two.
	/// </summary>
	[SerializeField]
	private int nissystemmsg;

	[SerializeField]
	private int nla_cash;

	[SerializeField]
	private int nla_exp;

	[SerializeField]
	private int nla_ghem;

	[SerializeField]
	private int nla_numrewardcount;

	[SerializeField]
	private int nla_rewardinfoidx;

	[SerializeField]
	private int nmaxtry;

	[SerializeField]
	private int nmaxuser;

	[SerializeField]
	private int nmissionnum;

	[SerializeField]
	private int nmissiontime;

	/// <summary>
	/// nname_idx and the szname string are likewise separate fields with no link kept between them.
	/// </summary>
	[SerializeField]
	private int nname_idx;

	[SerializeField]
	private int nneedstp;

	[SerializeField]
	private int npart_cash;

	[SerializeField]
	private int npart_exp;

	[SerializeField]
	private int npart_ghem;

	[SerializeField]
	private int npart_numrewardcount;

	[SerializeField]
	private int npart_rewardidx;

	[SerializeField]
	private int nraidfp;

	/// <summary>
	/// Amount, index and type come as three separate fields for each of the finalattack, first and
	/// participate cases, nine fields in all. Since nothing groups them, a change to one case
	/// should update its amount, index and type together.
	/// </summary>
	[SerializeField]
	private int nrewardamount_finalattack;

	[SerializeField]
	private int nrewardamount_first;

	[SerializeField]
	private int nrewardamount_participate;

	/// <summary>
	/// Five numbered box-count fields, 0 through 4, stand beside five numbered rewardinfoclearidx
	/// fields. With no array behind them, code that picks a slot by number must map it to the
	/// matching property itself, for example slot 2 to nRewardBoxClearCount2 and
	/// nRewardInfoClearIdx2. There is no slot 5.
	/// </summary>
	[SerializeField]
	private int nrewardboxclearcount0;

	[SerializeField]
	private int nrewardboxclearcount1;

	[SerializeField]
	private int nrewardboxclearcount2;

	[SerializeField]
	private int nrewardboxclearcount3;

	[SerializeField]
	private int nrewardboxclearcount4;

	[SerializeField]
	private int nrewardboxrepeatcount;

	[SerializeField]
	private int nrewardidx_finalattack;

	[SerializeField]
	private int nrewardidx_first;

	[SerializeField]
	private int nrewardidx_participate;

	[SerializeField]
	private int nrewardinfoclearidx0;

	[SerializeField]
	private int nrewardinfoclearidx1;

	[SerializeField]
	private int nrewardinfoclearidx2;

	[SerializeField]
	private int nrewardinfoclearidx3;

	[SerializeField]
	private int nrewardinfoclearidx4;

	[SerializeField]
	private int nrewardinfoidx;

	[SerializeField]
	private int nrewardtype_finalattack;

	[SerializeField]
	private int nrewardtype_first;

	[SerializeField]
	private int nrewardtype_participate;

	[SerializeField]
	private int nstagenum;

	[SerializeField]
	private int ntime;

	/// <summary>
	/// The four string fields hold null on an instance made with new. After a round trip through
	/// Unity serialization a null string comes back as an empty string, so readers should treat
	/// null and empty alike.
	/// </summary>
	[SerializeField]
	private string szgiftdesc;

	[SerializeField]
	private string szgiftkey;

	[SerializeField]
	private string szgifttitle;

	[SerializeField]
	private string szname;

	/// <summary>
	/// Each property from here on pairs one field with a getter that returns it as is and a setter
	/// that stores the given value with no range check. Negative, zero or very large values
	/// therefore pass straight through to the field.
	/// </summary>
	[ExposeProperty]
	public int nBossHP
	{
		get
		{
			return nbosshp;
		}
		set
		{
			nbosshp = value;
		}
	}

	[ExposeProperty]
	public int nConstClearMissionIdx
	{
		get
		{
			return nconstclearmissionidx;
		}
		set
		{
			nconstclearmissionidx = value;
		}
	}

	[ExposeProperty]
	public int nConstRank
	{
		get
		{
			return nconstrank;
		}
		set
		{
			nconstrank = value;
		}
	}

	[ExposeProperty]
	public int nDifficulty
	{
		get
		{
			return ndifficulty;
		}
		set
		{
			ndifficulty = value;
		}
	}

	[ExposeProperty]
	public int nExp
	{
		get
		{
			return nexp;
		}
		set
		{
			nexp = value;
		}
	}

	[ExposeProperty]
	public int nFailExp
	{
		get
		{
			return nfailexp;
		}
		set
		{
			nfailexp = value;
		}
	}

	[ExposeProperty]
	public int nFailGhem
	{
		get
		{
			return nfailghem;
		}
		set
		{
			nfailghem = value;
		}
	}

	[ExposeProperty]
	public int nFail_Cash
	{
		get
		{
			return nfail_cash;
		}
		set
		{
			nfail_cash = value;
		}
	}

	[ExposeProperty]
	public int nFail_Exp
	{
		get
		{
			return nfail_exp;
		}
		set
		{
			nfail_exp = value;
		}
	}

	[ExposeProperty]
	public int nFail_Ghem
	{
		get
		{
			return nfail_ghem;
		}
		set
		{
			nfail_ghem = value;
		}
	}

	[ExposeProperty]
	public int nFail_NumRewardCount
	{
		get
		{
			return nfail_numrewardcount;
		}
		set
		{
			nfail_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nFail_RewardInfoIdx
	{
		get
		{
			return nfail_rewardinfoidx;
		}
		set
		{
			nfail_rewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nFirst_Cash
	{
		get
		{
			return nfirst_cash;
		}
		set
		{
			nfirst_cash = value;
		}
	}

	[ExposeProperty]
	public int nFirst_Exp
	{
		get
		{
			return nfirst_exp;
		}
		set
		{
			nfirst_exp = value;
		}
	}

	[ExposeProperty]
	public int nFirst_Ghem
	{
		get
		{
			return nfirst_ghem;
		}
		set
		{
			nfirst_ghem = value;
		}
	}

	[ExposeProperty]
	public int nFirst_NumRewardCount
	{
		get
		{
			return nfirst_numrewardcount;
		}
		set
		{
			nfirst_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nFirst_RewardInfoIdx
	{
		get
		{
			return nfirst_rewardinfoidx;
		}
		set
		{
			nfirst_rewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nFriendshipRewardItemIdx
	{
		get
		{
			return nfriendshiprewarditemidx;
		}
		set
		{
			nfriendshiprewarditemidx = value;
		}
	}

	[ExposeProperty]
	public int nFriendshipRewardMaxPercent
	{
		get
		{
			return nfriendshiprewardmaxpercent;
		}
		set
		{
			nfriendshiprewardmaxpercent = value;
		}
	}

	[ExposeProperty]
	public int nFriendshipRewardPerRatio
	{
		get
		{
			return nfriendshiprewardperratio;
		}
		set
		{
			nfriendshiprewardperratio = value;
		}
	}

	[ExposeProperty]
	public int nGhem
	{
		get
		{
			return nghem;
		}
		set
		{
			nghem = value;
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
	public int nIsSystemMsg
	{
		get
		{
			return nissystemmsg;
		}
		set
		{
			nissystemmsg = value;
		}
	}

	[ExposeProperty]
	public int nLA_Cash
	{
		get
		{
			return nla_cash;
		}
		set
		{
			nla_cash = value;
		}
	}

	[ExposeProperty]
	public int nLA_Exp
	{
		get
		{
			return nla_exp;
		}
		set
		{
			nla_exp = value;
		}
	}

	[ExposeProperty]
	public int nLA_Ghem
	{
		get
		{
			return nla_ghem;
		}
		set
		{
			nla_ghem = value;
		}
	}

	[ExposeProperty]
	public int nLA_NumRewardCount
	{
		get
		{
			return nla_numrewardcount;
		}
		set
		{
			nla_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nLA_RewardInfoIdx
	{
		get
		{
			return nla_rewardinfoidx;
		}
		set
		{
			nla_rewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nMaxTry
	{
		get
		{
			return nmaxtry;
		}
		set
		{
			nmaxtry = value;
		}
	}

	[ExposeProperty]
	public int nMaxUser
	{
		get
		{
			return nmaxuser;
		}
		set
		{
			nmaxuser = value;
		}
	}

	[ExposeProperty]
	public int nMissionNum
	{
		get
		{
			return nmissionnum;
		}
		set
		{
			nmissionnum = value;
		}
	}

	[ExposeProperty]
	public int nMissionTime
	{
		get
		{
			return nmissiontime;
		}
		set
		{
			nmissiontime = value;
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
	public int nNeedSTP
	{
		get
		{
			return nneedstp;
		}
		set
		{
			nneedstp = value;
		}
	}

	[ExposeProperty]
	public int nPart_Cash
	{
		get
		{
			return npart_cash;
		}
		set
		{
			npart_cash = value;
		}
	}

	[ExposeProperty]
	public int nPart_Exp
	{
		get
		{
			return npart_exp;
		}
		set
		{
			npart_exp = value;
		}
	}

	[ExposeProperty]
	public int nPart_Ghem
	{
		get
		{
			return npart_ghem;
		}
		set
		{
			npart_ghem = value;
		}
	}

	[ExposeProperty]
	public int nPart_NumRewardCount
	{
		get
		{
			return npart_numrewardcount;
		}
		set
		{
			npart_numrewardcount = value;
		}
	}

	[ExposeProperty]
	public int nPart_RewardIdx
	{
		get
		{
			return npart_rewardidx;
		}
		set
		{
			npart_rewardidx = value;
		}
	}

	[ExposeProperty]
	public int nRaidFP
	{
		get
		{
			return nraidfp;
		}
		set
		{
			nraidfp = value;
		}
	}

	[ExposeProperty]
	public int nRewardAmount_FinalAttack
	{
		get
		{
			return nrewardamount_finalattack;
		}
		set
		{
			nrewardamount_finalattack = value;
		}
	}

	[ExposeProperty]
	public int nRewardAmount_First
	{
		get
		{
			return nrewardamount_first;
		}
		set
		{
			nrewardamount_first = value;
		}
	}

	[ExposeProperty]
	public int nRewardAmount_Participate
	{
		get
		{
			return nrewardamount_participate;
		}
		set
		{
			nrewardamount_participate = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount0
	{
		get
		{
			return nrewardboxclearcount0;
		}
		set
		{
			nrewardboxclearcount0 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount1
	{
		get
		{
			return nrewardboxclearcount1;
		}
		set
		{
			nrewardboxclearcount1 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount2
	{
		get
		{
			return nrewardboxclearcount2;
		}
		set
		{
			nrewardboxclearcount2 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount3
	{
		get
		{
			return nrewardboxclearcount3;
		}
		set
		{
			nrewardboxclearcount3 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxClearCount4
	{
		get
		{
			return nrewardboxclearcount4;
		}
		set
		{
			nrewardboxclearcount4 = value;
		}
	}

	[ExposeProperty]
	public int nRewardBoxRepeatCount
	{
		get
		{
			return nrewardboxrepeatcount;
		}
		set
		{
			nrewardboxrepeatcount = value;
		}
	}

	[ExposeProperty]
	public int nRewardIdx_FinalAttack
	{
		get
		{
			return nrewardidx_finalattack;
		}
		set
		{
			nrewardidx_finalattack = value;
		}
	}

	[ExposeProperty]
	public int nRewardIdx_First
	{
		get
		{
			return nrewardidx_first;
		}
		set
		{
			nrewardidx_first = value;
		}
	}

	[ExposeProperty]
	public int nRewardIdx_Participate
	{
		get
		{
			return nrewardidx_participate;
		}
		set
		{
			nrewardidx_participate = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx0
	{
		get
		{
			return nrewardinfoclearidx0;
		}
		set
		{
			nrewardinfoclearidx0 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx1
	{
		get
		{
			return nrewardinfoclearidx1;
		}
		set
		{
			nrewardinfoclearidx1 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx2
	{
		get
		{
			return nrewardinfoclearidx2;
		}
		set
		{
			nrewardinfoclearidx2 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx3
	{
		get
		{
			return nrewardinfoclearidx3;
		}
		set
		{
			nrewardinfoclearidx3 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoClearIdx4
	{
		get
		{
			return nrewardinfoclearidx4;
		}
		set
		{
			nrewardinfoclearidx4 = value;
		}
	}

	[ExposeProperty]
	public int nRewardInfoIdx
	{
		get
		{
			return nrewardinfoidx;
		}
		set
		{
			nrewardinfoidx = value;
		}
	}

	[ExposeProperty]
	public int nRewardType_FinalAttack
	{
		get
		{
			return nrewardtype_finalattack;
		}
		set
		{
			nrewardtype_finalattack = value;
		}
	}

	[ExposeProperty]
	public int nRewardType_First
	{
		get
		{
			return nrewardtype_first;
		}
		set
		{
			nrewardtype_first = value;
		}
	}

	[ExposeProperty]
	public int nRewardType_Participate
	{
		get
		{
			return nrewardtype_participate;
		}
		set
		{
			nrewardtype_participate = value;
		}
	}

	[ExposeProperty]
	public int nStageNum
	{
		get
		{
			return nstagenum;
		}
		set
		{
			nstagenum = value;
		}
	}

	[ExposeProperty]
	public int nTime
	{
		get
		{
			return ntime;
		}
		set
		{
			ntime = value;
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
	public string szGiftKey
	{
		get
		{
			return szgiftkey;
		}
		set
		{
			szgiftkey = value;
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
	public string szName
	{
		get
		{
			return szname;
		}
		set
		{
			szname = value;
		}
	}
}
