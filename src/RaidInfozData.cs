/*
 * One serializable row of values, held in RaidInfoz.dataArray. Every value lives in a private
 * field marked [SerializeField], and a public property whose name differs only in letter case
 * reads and writes that field unchanged. Unity's serializer stores the fields, not the properties,
 * so saved data is keyed by the lowercase field names. No member validates, converts or links
 * values, so setting one property never changes another. Every member is an int except the four
 * sz-prefixed strings.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RaidInfozData
{
	/// <summary>
	/// Each property only forwards to its backing field with no range check, so zero, negative or
	/// very large ints are stored as given. Any validation has to happen in the code that reads the
	/// row.
	/// </summary>
	[ExposePropertyAttribute]
	public int nBossHP {
		get { return nbosshp; }
		set { nbosshp = value; }
	}
	
	[ExposePropertyAttribute]
	public int nConstClearMissionIdx {
		get { return nconstclearmissionidx; }
		set { nconstclearmissionidx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nConstRank {
		get { return nconstrank; }
		set { nconstrank = value; }
	}
	
	[ExposePropertyAttribute]
	public int nDifficulty {
		get { return ndifficulty; }
		set { ndifficulty = value; }
	}
	
	[ExposePropertyAttribute]
	public int nExp {
		get { return nexp; }
		set { nexp = value; }
	}
	
	/// <summary>
	/// nFailExp and nFail_Exp are separate members with separate fields (nfailexp and nfail_exp).
	/// Writing 10 to one leaves the other at its own value, so use the exact name the consuming
	/// code reads.
	/// </summary>
	[ExposePropertyAttribute]
	public int nFailExp {
		get { return nfailexp; }
		set { nfailexp = value; }
	}
	
	/// <summary>
	/// The same split applies here: nFailGhem and nFail_Ghem each keep their own stored value.
	/// </summary>
	[ExposePropertyAttribute]
	public int nFailGhem {
		get { return nfailghem; }
		set { nfailghem = value; }
	}
	
	/// <summary>
	/// The nFail_, nFirst_, nLA_ and nPart_ groups each carry Cash, Exp, Ghem and NumRewardCount
	/// members plus one index member. They are independent ints with no shared struct, so copying a
	/// group means copying each member.
	/// </summary>
	[ExposePropertyAttribute]
	public int nFail_Cash {
		get { return nfail_cash; }
		set { nfail_cash = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFail_Exp {
		get { return nfail_exp; }
		set { nfail_exp = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFail_Ghem {
		get { return nfail_ghem; }
		set { nfail_ghem = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFail_NumRewardCount {
		get { return nfail_numrewardcount; }
		set { nfail_numrewardcount = value; }
	}
	
	/// <summary>
	/// The index member ends in RewardInfoIdx in the nFail_, nFirst_ and nLA_ groups, but in the
	/// nPart_ group it is nPart_RewardIdx. Code that builds member names from a prefix has to
	/// account for that.
	/// </summary>
	[ExposePropertyAttribute]
	public int nFail_RewardInfoIdx {
		get { return nfail_rewardinfoidx; }
		set { nfail_rewardinfoidx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFirst_Cash {
		get { return nfirst_cash; }
		set { nfirst_cash = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFirst_Exp {
		get { return nfirst_exp; }
		set { nfirst_exp = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFirst_Ghem {
		get { return nfirst_ghem; }
		set { nfirst_ghem = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFirst_NumRewardCount {
		get { return nfirst_numrewardcount; }
		set { nfirst_numrewardcount = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFirst_RewardInfoIdx {
		get { return nfirst_rewardinfoidx; }
		set { nfirst_rewardinfoidx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFriendshipRewardItemIdx {
		get { return nfriendshiprewarditemidx; }
		set { nfriendshiprewarditemidx = value; }
	}
	
	/// <summary>
	/// No clamp applies to these values, so inputs such as 150 or -5 are stored unchanged.
	/// </summary>
	[ExposePropertyAttribute]
	public int nFriendshipRewardMaxPercent {
		get { return nfriendshiprewardmaxpercent; }
		set { nfriendshiprewardmaxpercent = value; }
	}
	
	[ExposePropertyAttribute]
	public int nFriendshipRewardPerRatio {
		get { return nfriendshiprewardperratio; }
		set { nfriendshiprewardperratio = value; }
	}
	
	[ExposePropertyAttribute]
	public int nGhem {
		get { return nghem; }
		set { nghem = value; }
	}
	
	/// <summary>
	/// nGiftDescIdx and szGiftDesc are stored separately, as are nGiftTitleIdx and szGiftTitle.
	/// Assigning the int neither fills nor changes the string.
	/// </summary>
	[ExposePropertyAttribute]
	public int nGiftDescIdx {
		get { return ngiftdescidx; }
		set { ngiftdescidx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nGiftTitleIdx {
		get { return ngifttitleidx; }
		set { ngifttitleidx = value; }
	}
	
	/// <summary>
	/// nIdx is a plain int. Nothing here enforces uniqueness across the rows of
	/// RaidInfoz.dataArray, so duplicate values are kept as they are.
	/// </summary>
	[ExposePropertyAttribute]
	public int nIdx {
		get { return nidx; }
		set { nidx = value; }
	}
	
	/// <summary>
	/// This is held as an int rather than a bool, so any value, not only 0 or 1, is stored and read
	/// back unchanged.
	/// </summary>
	[ExposePropertyAttribute]
	public int nIsSystemMsg {
		get { return nissystemmsg; }
		set { nissystemmsg = value; }
	}
	
	[ExposePropertyAttribute]
	public int nLA_Cash {
		get { return nla_cash; }
		set { nla_cash = value; }
	}
	
	[ExposePropertyAttribute]
	public int nLA_Exp {
		get { return nla_exp; }
		set { nla_exp = value; }
	}
	
	[ExposePropertyAttribute]
	public int nLA_Ghem {
		get { return nla_ghem; }
		set { nla_ghem = value; }
	}
	
	[ExposePropertyAttribute]
	public int nLA_NumRewardCount {
		get { return nla_numrewardcount; }
		set { nla_numrewardcount = value; }
	}
	
	[ExposePropertyAttribute]
	public int nLA_RewardInfoIdx {
		get { return nla_rewardinfoidx; }
		set { nla_rewardinfoidx = value; }
	}
	
	/// <summary>
	/// Every int member defaults to 0, so an unassigned nMaxTry or nMaxUser reads as 0 and cannot
	/// be told apart from an explicit 0.
	/// </summary>
	[ExposePropertyAttribute]
	public int nMaxTry {
		get { return nmaxtry; }
		set { nmaxtry = value; }
	}
	
	[ExposePropertyAttribute]
	public int nMaxUser {
		get { return nmaxuser; }
		set { nmaxuser = value; }
	}
	
	[ExposePropertyAttribute]
	public int nMissionNum {
		get { return nmissionnum; }
		set { nmissionnum = value; }
	}
	
	[ExposePropertyAttribute]
	public int nMissionTime {
		get { return nmissiontime; }
		set { nmissiontime = value; }
	}
	
	/// <summary>
	/// nName_Idx and szName are independent of each other, like the gift pairs above.
	/// </summary>
	[ExposePropertyAttribute]
	public int nName_Idx {
		get { return nname_idx; }
		set { nname_idx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nNeedSTP {
		get { return nneedstp; }
		set { nneedstp = value; }
	}
	
	[ExposePropertyAttribute]
	public int nPart_Cash {
		get { return npart_cash; }
		set { npart_cash = value; }
	}
	
	[ExposePropertyAttribute]
	public int nPart_Exp {
		get { return npart_exp; }
		set { npart_exp = value; }
	}
	
	[ExposePropertyAttribute]
	public int nPart_Ghem {
		get { return npart_ghem; }
		set { npart_ghem = value; }
	}
	
	[ExposePropertyAttribute]
	public int nPart_NumRewardCount {
		get { return npart_numrewardcount; }
		set { npart_numrewardcount = value; }
	}
	
	[ExposePropertyAttribute]
	public int nPart_RewardIdx {
		get { return npart_rewardidx; }
		set { npart_rewardidx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRaidFP {
		get { return nraidfp; }
		set { nraidfp = value; }
	}
	
	/// <summary>
	/// nRaid_type0, nRaid_type1 and nRaid_type2 are three scalar members, not an array. Code that
	/// selects one by number must map 0, 1 or 2 to the matching property itself.
	/// </summary>
	[ExposePropertyAttribute]
	public int nRaid_type0 {
		get { return nraid_type0; }
		set { nraid_type0 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRaid_type1 {
		get { return nraid_type1; }
		set { nraid_type1 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRaid_type2 {
		get { return nraid_type2; }
		set { nraid_type2 = value; }
	}
	
	/// <summary>
	/// Three parallel families, nRewardAmount_, nRewardIdx_ and nRewardType_, each come in
	/// FinalAttack, First and Participate variants. Only the shared suffix ties a set together, as
	/// in nRewardAmount_First with nRewardIdx_First and nRewardType_First.
	/// </summary>
	[ExposePropertyAttribute]
	public int nRewardAmount_FinalAttack {
		get { return nrewardamount_finalattack; }
		set { nrewardamount_finalattack = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardAmount_First {
		get { return nrewardamount_first; }
		set { nrewardamount_first = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardAmount_Participate {
		get { return nrewardamount_participate; }
		set { nrewardamount_participate = value; }
	}
	
	/// <summary>
	/// The five nRewardBoxClearCount members (0 to 4) and the five nRewardInfoClearIdx members
	/// below are all separate fields. Nothing here links nRewardBoxClearCount2 to
	/// nRewardInfoClearIdx2, so a loop over them needs its own mapping from index to property.
	/// </summary>
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount0 {
		get { return nrewardboxclearcount0; }
		set { nrewardboxclearcount0 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount1 {
		get { return nrewardboxclearcount1; }
		set { nrewardboxclearcount1 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount2 {
		get { return nrewardboxclearcount2; }
		set { nrewardboxclearcount2 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount3 {
		get { return nrewardboxclearcount3; }
		set { nrewardboxclearcount3 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardBoxClearCount4 {
		get { return nrewardboxclearcount4; }
		set { nrewardboxclearcount4 = value; }
	}
	
	/// <summary>
	/// nRewardBoxRepeatCount has no digit suffix and sits outside the numbered 0 to 4 set.
	/// </summary>
	[ExposePropertyAttribute]
	public int nRewardBoxRepeatCount {
		get { return nrewardboxrepeatcount; }
		set { nrewardboxrepeatcount = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardIdx_FinalAttack {
		get { return nrewardidx_finalattack; }
		set { nrewardidx_finalattack = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardIdx_First {
		get { return nrewardidx_first; }
		set { nrewardidx_first = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardIdx_Participate {
		get { return nrewardidx_participate; }
		set { nrewardidx_participate = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx0 {
		get { return nrewardinfoclearidx0; }
		set { nrewardinfoclearidx0 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx1 {
		get { return nrewardinfoclearidx1; }
		set { nrewardinfoclearidx1 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx2 {
		get { return nrewardinfoclearidx2; }
		set { nrewardinfoclearidx2 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx3 {
		get { return nrewardinfoclearidx3; }
		set { nrewardinfoclearidx3 = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardInfoClearIdx4 {
		get { return nrewardinfoclearidx4; }
		set { nrewardinfoclearidx4 = value; }
	}
	
	/// <summary>
	/// nRewardInfoIdx has no group prefix and is a different value from the nFail_, nFirst_ and
	/// nLA_ RewardInfoIdx members.
	/// </summary>
	[ExposePropertyAttribute]
	public int nRewardInfoIdx {
		get { return nrewardinfoidx; }
		set { nrewardinfoidx = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardType_FinalAttack {
		get { return nrewardtype_finalattack; }
		set { nrewardtype_finalattack = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardType_First {
		get { return nrewardtype_first; }
		set { nrewardtype_first = value; }
	}
	
	[ExposePropertyAttribute]
	public int nRewardType_Participate {
		get { return nrewardtype_participate; }
		set { nrewardtype_participate = value; }
	}
	
	[ExposePropertyAttribute]
	public int nStageNum {
		get { return nstagenum; }
		set { nstagenum = value; }
	}
	
	[ExposePropertyAttribute]
	public int nTag {
		get { return ntag; }
		set { ntag = value; }
	}
	
	[ExposePropertyAttribute]
	public int nTime {
		get { return ntime; }
		set { ntime = value; }
	}
	
	/// <summary>
	/// szGiftKey has no int counterpart, unlike szGiftDesc, szGiftTitle and szName, which each sit
	/// beside an Idx int.
	/// </summary>
	[ExposePropertyAttribute]
	public string szGiftDesc {
		get { return szgiftdesc; }
		set { szgiftdesc = value; }
	}
	
	[ExposePropertyAttribute]
	public string szGiftKey {
		get { return szgiftkey; }
		set { szgiftkey = value; }
	}
	
	[ExposePropertyAttribute]
	public string szGiftTitle {
		get { return szgifttitle; }
		set { szgifttitle = value; }
	}
	
	[ExposePropertyAttribute]
	public string szName {
		get { return szname; }
		set { szname = value; }
	}
	
    /// <summary>
    /// Backing fields are private, and [SerializeField] is what makes Unity save them. Their names
    /// are the serialized keys, so renaming a field means existing assets no longer load their
    /// stored value into it.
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
	
    [SerializeField]
	private int nfailexp;
	
    [SerializeField]
	private int nfailghem;
	
    /// <summary>
    /// These fields keep the property name's underscore after lowercasing, which is how nfailexp
    /// and nfail_exp remain distinct keys.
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
	
    [SerializeField]
	private int ngiftdescidx;
	
    [SerializeField]
	private int ngifttitleidx;
	
    [SerializeField]
	private int nidx;
	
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
	
    [SerializeField]
	private int nraid_type0;
	
    [SerializeField]
	private int nraid_type1;
	
    [SerializeField]
	private int nraid_type2;
	
    [SerializeField]
	private int nrewardamount_finalattack;
	
    [SerializeField]
	private int nrewardamount_first;
	
    [SerializeField]
	private int nrewardamount_participate;
	
    /// <summary>
    /// These are five separate fields rather than one int array, so adding a sixth count means a
    /// new field and property, not a longer array.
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
	
    /// <summary>
    /// nrewardinfoidx differs from nfail_rewardinfoidx, nfirst_rewardinfoidx and nla_rewardinfoidx
    /// only in its lack of a prefix, and each is its own stored value.
    /// </summary>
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
	private int ntag;
	
    [SerializeField]
	private int ntime;
	
    /// <summary>
    /// The string fields are the only reference-typed members. A row created with new leaves them
    /// null while the ints start at 0, so code reading the strings should allow for null.
    /// </summary>
    [SerializeField]
	private string szgiftdesc;
	
    [SerializeField]
	private string szgiftkey;
	
    [SerializeField]
	private string szgifttitle;
	
    /// <summary>
    /// szname backs szName, and changes made through either name affect the same value.
    /// </summary>
    [SerializeField]
	private string szname;
}
