// The game's Infoz data tables (ScriptableObject assets made from the design sheets): each table
// holds the rows of its sheet in dataArray, filled from <AssetName>.asset.json by the engine stand-in; a string
// column missing from a row reads as empty, as Unity serializes it.
using System;
using UnityEngine;

/// <summary>
/// Declares one ScriptableObject table per design sheet, each pairing an asset class that owns a
/// public dataArray of rows with a plain row class whose private serialized fields hold the
/// columns. Loading writes straight into the private lowercase fields, and game code then reads and
/// writes through the capitalized properties, which only forward to those fields. Each table's
/// OnEnable replaces a null array with an empty one, so once the asset is enabled, code can take
/// Length or loop over the rows without a null check. Rows carry no logic: columns ending in Idx
/// are bare ints, and nothing here resolves, validates or indexes them.
/// </summary>
[Serializable]
public class AchievementInfoz : ScriptableObject
{
	/// <summary>
	/// Rows stay in the order they were loaded. Nothing here sorts them or keys them by nIdx, so a
	/// lookup by index value has to scan the array or build its own map. Two rows with the same
	/// nIdx are both kept.
	/// </summary>
	public AchievementInfozData[] dataArray;

	/// <summary>
	/// Unity calls OnEnable when the asset is loaded or created. The check replaces only null and
	/// leaves an array that is already filled untouched, so a table with no rows yields Length 0
	/// instead of a NullReferenceException on first access.
	/// </summary>
	private void OnEnable()
	{
		// Each asset gets its own zero-length array. A null assigned to dataArray after enabling
		// is not caught again, because OnEnable does not rerun on assignment.
		if (dataArray == null) dataArray = new AchievementInfozData[0];
	}
}

/// <summary>
/// [Serializable] on a plain row class is what lets Unity store its fields inside the owning
/// asset's dataArray; without it the elements would not be written or read.
/// </summary>
[Serializable]
public class AchievementInfozData
{
	/// <summary>
	/// Unity serializes the private fields under their own lowercase names. Renaming one detaches
	/// it from its stored column, so it would load as 0 or empty, while the public property can be
	/// renamed without touching stored data.
	/// </summary>
	[SerializeField] private int nidx;
	[SerializeField] private int ntype;
	[SerializeField] private int nhidden;
	/// <summary>
	/// nValue0 carries the 0 suffix as part of its name; this row has no nValue1. nType is a bare
	/// int, and no mapping from it to a meaning exists in this file.
	/// </summary>
	[SerializeField] private int nvalue0;
	/// <summary>
	/// The string.Empty initializer means a newly constructed row returns empty rather than null.
	/// The setter still accepts null and stores it as given, so code reading after a write cannot
	/// rely on non-null.
	/// </summary>
	[SerializeField] private string szachievementtitle = string.Empty;
	/// <summary>
	/// Every property is a pass-through: the getter returns the field and the setter overwrites it
	/// with no range check. Because the asset is one shared object, a write through a row is seen
	/// by every other code that holds the same asset.
	/// </summary>
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty] public int nHidden { get { return nhidden; } set { nhidden = value; } }
	[ExposeProperty] public int nValue0 { get { return nvalue0; } set { nvalue0 = value; } }
	[ExposeProperty] public string szAchievementTitle { get { return szachievementtitle; } set { szachievementtitle = value; } }
}

[Serializable]
public class ActiveSkillInfoz : ScriptableObject
{
	public ActiveSkillInfozData[] dataArray;

	private void OnEnable()
	{
		// ActiveSkillInfoz follows the same null-to-empty guard, so an active-skill table with no
		// rows gives a loop zero iterations rather than an exception.
		if (dataArray == null) dataArray = new ActiveSkillInfozData[0];
	}
}

/// <summary>
/// nIdx is only a column value. Nothing ties nIdx 1 to dataArray[0] or keeps the values contiguous,
/// so gaps in the sheet leave gaps in the numbers.
/// </summary>
[Serializable]
public class ActiveSkillInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// fDamageFactor is a float, so fractional multipliers such as 1.25 load intact. Like every
	/// column here it has no bounds, so 0 or a negative value passes through unchanged.
	/// </summary>
	[SerializeField] private float fdamagefactor;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public float fDamageFactor { get { return fdamagefactor; } set { fdamagefactor = value; } }
}

[Serializable]
public class AdRewardInfoz : ScriptableObject
{
	public AdRewardInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new AdRewardInfozData[0];
	}
}

[Serializable]
public class AdRewardInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// nEventValue is an int, so a sheet value above 2,147,483,647 cannot be held here, unlike the
	/// long time columns in ExploreInfozData.
	/// </summary>
	[SerializeField] private int neventvalue;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nEventValue { get { return neventvalue; } set { neventvalue = value; } }
}

[Serializable]
public class BossCutSceneInfoz : ScriptableObject
{
	public BossCutSceneInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new BossCutSceneInfozData[0];
	}
}

[Serializable]
public class BossCutSceneInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// nPlaneTextureIdx and nGirlTextureIdx are bare ints. Nothing here checks them against
	/// GirlTextureInfozData rows or any other table, so a value with no matching row surfaces only
	/// where it is used.
	/// </summary>
	[SerializeField] private int nplanetextureidx;
	[SerializeField] private int ngirltextureidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nPlaneTextureIdx { get { return nplanetextureidx; } set { nplanetextureidx = value; } }
	[ExposeProperty] public int nGirlTextureIdx { get { return ngirltextureidx; } set { ngirltextureidx = value; } }
}

[Serializable]
public class BulletPatternInfoz : ScriptableObject
{
	public BulletPatternInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new BulletPatternInfozData[0];
	}
}

[Serializable]
public class BulletPatternInfozData
{
	/// <summary>
	/// Only nIdx is declared, so a row of this table carries its index and no further data of its
	/// own.
	/// </summary>
	[SerializeField] private int nidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
}

[Serializable]
public class BulletPhaseInfoz : ScriptableObject
{
	public BulletPhaseInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new BulletPhaseInfozData[0];
	}
}

/// <summary>
/// BulletPhaseInfozData has the same one-column shape as BulletPatternInfozData but is a distinct
/// type. An array of one cannot be assigned to the other's dataArray.
/// </summary>
[Serializable]
public class BulletPhaseInfozData
{
	[SerializeField] private int nidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
}

[Serializable]
public class DailyAchievementInfoz : ScriptableObject
{
	public DailyAchievementInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new DailyAchievementInfozData[0];
	}
}

/// <summary>
/// DailyAchievementInfozData has the same three columns as WeeklyAchievementInfozData and lacks the
/// hidden flag and title that AchievementInfozData has. The two are separate types, so a helper
/// written for one will not accept the other.
/// </summary>
[Serializable]
public class DailyAchievementInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int ntype;
	[SerializeField] private int nvalue0;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty] public int nValue0 { get { return nvalue0; } set { nvalue0 = value; } }
}

[Serializable]
public class WeeklyAchievementInfoz : ScriptableObject
{
	public WeeklyAchievementInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new WeeklyAchievementInfozData[0];
	}
}

/// <summary>
/// WeeklyAchievementInfozData mirrors DailyAchievementInfozData column for column. Changing a
/// column in one does not change the other, so edits to the sheets must be repeated in both
/// classes.
/// </summary>
[Serializable]
public class WeeklyAchievementInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int ntype;
	[SerializeField] private int nvalue0;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty] public int nValue0 { get { return nvalue0; } set { nvalue0 = value; } }
}

[Serializable]
public class EnemyInfoz : ScriptableObject
{
	public EnemyInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new EnemyInfozData[0];
	}
}

/// <summary>
/// EnemyInfozData is the only row here pairing whole-number nHp and nDefence with a string szName.
/// Both numbers are signed ints, so nothing prevents 0 or negative values from the sheet.
/// </summary>
[Serializable]
public class EnemyInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// nHp is an int. Combining it with a float factor such as MissionValueInfozData.fHpFactor
	/// promotes the product to float, and an explicit (int) cast truncates toward zero: 1001 × 1.5f
	/// gives 1501.5f, which becomes 1501.
	/// </summary>
	[SerializeField] private int nhp;
	[SerializeField] private int ndefence;
	[SerializeField] private string szname = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nHp { get { return nhp; } set { nhp = value; } }
	[ExposeProperty] public int nDefence { get { return ndefence; } set { ndefence = value; } }
	[ExposeProperty] public string szName { get { return szname; } set { szname = value; } }
}

[Serializable]
public class EnemyPhaseInfoz : ScriptableObject
{
	public EnemyPhaseInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new EnemyPhaseInfozData[0];
	}
}

/// <summary>
/// EnemyPhaseInfozData stores only nIdx, like the bullet and moving-pattern rows.
/// </summary>
[Serializable]
public class EnemyPhaseInfozData
{
	[SerializeField] private int nidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
}

[Serializable]
public class EvadeSkillLevelInfoz : ScriptableObject
{
	public EvadeSkillLevelInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new EvadeSkillLevelInfozData[0];
	}
}

/// <summary>
/// In EvadeSkillLevelInfozData, nNum is an int while nDamage is a float.
/// </summary>
[Serializable]
public class EvadeSkillLevelInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nnum;
	/// <summary>
	/// The field ndamage and its property nDamage are float despite the n prefix that the int
	/// columns use, so fractional values load intact. Assigning it to an int needs an explicit
	/// cast, which truncates: 2.75 becomes 2.
	/// </summary>
	[SerializeField] private float ndamage;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nNum { get { return nnum; } set { nnum = value; } }
	[ExposeProperty] public float nDamage { get { return ndamage; } set { ndamage = value; } }
}

[Serializable]
public class ExploreInfoz : ScriptableObject
{
	public ExploreInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new ExploreInfozData[0];
	}
}

/// <summary>
/// ExploreInfozData columns come in numbered triples: nTime, nCardExp, nGhem and nRewardInfoIdx0_,
/// each with suffixes 0, 1 and 2. Code that picks one by a runtime number must map it to the
/// matching property itself, since no array or indexer is provided.
/// </summary>
[Serializable]
public class ExploreInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nstar;
	[SerializeField] private int nquickcashperhour;
	/// <summary>
	/// ntime0 to ntime2 are long, so values past the int range, such as 3,000,000,000, load without
	/// overflow. Assigning one to an int needs an explicit cast, and in an unchecked context that
	/// cast silently keeps only the low 32 bits.
	/// </summary>
	[SerializeField] private long ntime0;
	[SerializeField] private long ntime1;
	[SerializeField] private long ntime2;
	[SerializeField] private int ncardexp0;
	[SerializeField] private int ncardexp1;
	[SerializeField] private int ncardexp2;
	[SerializeField] private int nghem0;
	[SerializeField] private int nghem1;
	[SerializeField] private int nghem2;
	/// <summary>
	/// The nRewardInfoIdx columns carry a 0_ prefix before the 0 to 2 suffix. There is no 1_ group
	/// in this row, so the first number is part of the name rather than a second dimension.
	/// </summary>
	[SerializeField] private int nrewardinfoidx0_0;
	[SerializeField] private int nrewardinfoidx0_1;
	[SerializeField] private int nrewardinfoidx0_2;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nStar { get { return nstar; } set { nstar = value; } }
	[ExposeProperty] public int nQuickCashPerHour { get { return nquickcashperhour; } set { nquickcashperhour = value; } }
	[ExposeProperty] public long nTime0 { get { return ntime0; } set { ntime0 = value; } }
	[ExposeProperty] public long nTime1 { get { return ntime1; } set { ntime1 = value; } }
	[ExposeProperty] public long nTime2 { get { return ntime2; } set { ntime2 = value; } }
	[ExposeProperty] public int nCardExp0 { get { return ncardexp0; } set { ncardexp0 = value; } }
	[ExposeProperty] public int nCardExp1 { get { return ncardexp1; } set { ncardexp1 = value; } }
	[ExposeProperty] public int nCardExp2 { get { return ncardexp2; } set { ncardexp2 = value; } }
	[ExposeProperty] public int nGhem0 { get { return nghem0; } set { nghem0 = value; } }
	[ExposeProperty] public int nGhem1 { get { return nghem1; } set { nghem1 = value; } }
	[ExposeProperty] public int nGhem2 { get { return nghem2; } set { nghem2 = value; } }
	[ExposeProperty] public int nRewardInfoIdx0_0 { get { return nrewardinfoidx0_0; } set { nrewardinfoidx0_0 = value; } }
	[ExposeProperty] public int nRewardInfoIdx0_1 { get { return nrewardinfoidx0_1; } set { nrewardinfoidx0_1 = value; } }
	[ExposeProperty] public int nRewardInfoIdx0_2 { get { return nrewardinfoidx0_2; } set { nrewardinfoidx0_2 = value; } }
}

[Serializable]
public class FavGirlDetailPresentInfoz : ScriptableObject
{
	public FavGirlDetailPresentInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new FavGirlDetailPresentInfozData[0];
	}
}

/// <summary>
/// FavGirlDetailPresentInfozData and FavGirlListInfozData share the columns nIdx and nGirlIdx.
/// nGirlIdx is a bare int with no link to GirlInfozData resolved in this file.
/// </summary>
[Serializable]
public class FavGirlDetailPresentInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int ngirlidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nGirlIdx { get { return ngirlidx; } set { ngirlidx = value; } }
}

[Serializable]
public class FavGirlEventLocationInfoz : ScriptableObject
{
	public FavGirlEventLocationInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new FavGirlEventLocationInfozData[0];
	}
}

/// <summary>
/// FavGirlEventLocationInfozData has the same columns as FavGirlPresentInfozData, namely nIdx,
/// nGhem and nFavorability, but the two are unrelated types.
/// </summary>
[Serializable]
public class FavGirlEventLocationInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nghem;
	[SerializeField] private int nfavorability;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nGhem { get { return nghem; } set { nghem = value; } }
	[ExposeProperty] public int nFavorability { get { return nfavorability; } set { nfavorability = value; } }
}

[Serializable]
public class FavGirlFavorabilityInfoz : ScriptableObject
{
	public FavGirlFavorabilityInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new FavGirlFavorabilityInfozData[0];
	}
}

/// <summary>
/// This row type has no nIdx. Rows are told apart by nFavorGrade, and each row holds a favorability
/// range that is stored exactly as given, with no check that the minimum does not exceed the
/// maximum.
/// </summary>
[Serializable]
public class FavGirlFavorabilityInfozData
{
	[SerializeField] private int nfavorgrade;
	/// <summary>
	/// Which end of the range is inclusive is not fixed here. A test such as nMinFavorability &lt;=
	/// v &amp;&amp; v &lt;= nMaxFavorability treats both ends as inside, so adjacent rows sharing a
	/// bound, for example 0–100 and 100–200, would both match 100.
	/// </summary>
	[SerializeField] private int nminfavorability;
	[SerializeField] private int nmaxfavorability;
	[ExposeProperty] public int nFavorGrade { get { return nfavorgrade; } set { nfavorgrade = value; } }
	[ExposeProperty] public int nMinFavorability { get { return nminfavorability; } set { nminfavorability = value; } }
	[ExposeProperty] public int nMaxFavorability { get { return nmaxfavorability; } set { nmaxfavorability = value; } }
}

[Serializable]
public class FavGirlListInfoz : ScriptableObject
{
	public FavGirlListInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new FavGirlListInfozData[0];
	}
}

[Serializable]
public class FavGirlListInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int ngirlidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nGirlIdx { get { return ngirlidx; } set { ngirlidx = value; } }
}

[Serializable]
public class FavGirlPresentInfoz : ScriptableObject
{
	public FavGirlPresentInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new FavGirlPresentInfozData[0];
	}
}

[Serializable]
public class FavGirlPresentInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nghem;
	[SerializeField] private int nfavorability;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nGhem { get { return nghem; } set { nghem = value; } }
	[ExposeProperty] public int nFavorability { get { return nfavorability; } set { nfavorability = value; } }
}

/// <summary>
/// The type names FleetLevel, GlobalInfo and InfozBranch do not end in Infoz like the others, so
/// any lookup by name must use these exact names.
/// </summary>
[Serializable]
public class FleetLevel : ScriptableObject
{
	public FleetLevelData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new FleetLevelData[0];
	}
}

[Serializable]
public class FleetLevelData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nmaxsubmaster;
	[SerializeField] private int nmaxmember;
	/// <summary>
	/// nNextLvUpExp and nNextLvUpPrice are plain ints read from the row as given. This table does
	/// not check whether a next row exists after the last level.
	/// </summary>
	[SerializeField] private int nnextlvupexp;
	[SerializeField] private int nnextlvupprice;
	[SerializeField] private int nmaxfunds;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nMaxSubMaster { get { return nmaxsubmaster; } set { nmaxsubmaster = value; } }
	[ExposeProperty] public int nMaxMember { get { return nmaxmember; } set { nmaxmember = value; } }
	[ExposeProperty] public int nNextLvUpExp { get { return nnextlvupexp; } set { nnextlvupexp = value; } }
	[ExposeProperty] public int nNextLvUpPrice { get { return nnextlvupprice; } set { nnextlvupprice = value; } }
	[ExposeProperty] public int nMaxFunds { get { return nmaxfunds; } set { nmaxfunds = value; } }
}

[Serializable]
public class GachaInfoz : ScriptableObject
{
	public GachaInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GachaInfozData[0];
	}
}

/// <summary>
/// GachaInfozData pairs a buy type and cost with an item reference.
/// </summary>
[Serializable]
public class GachaInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nbuytype;
	[SerializeField] private int nbuycost;
	/// <summary>
	/// nItemInfozIdx is a bare int. PlayingCardInfozData.nGachaInfozIdx also holds an int named
	/// after a table, but nothing in this file connects the two.
	/// </summary>
	[SerializeField] private int niteminfozidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nBuyType { get { return nbuytype; } set { nbuytype = value; } }
	[ExposeProperty] public int nBuyCost { get { return nbuycost; } set { nbuycost = value; } }
	[ExposeProperty] public int nItemInfozIdx { get { return niteminfozidx; } set { niteminfozidx = value; } }
}

[Serializable]
public class GhemInfoz : ScriptableObject
{
	public GhemInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GhemInfozData[0];
	}
}

/// <summary>
/// GhemInfozData stores nUsed, nBuyValue and nAmount as ints beside nIdx.
/// </summary>
[Serializable]
public class GhemInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// nUsed is an int, not a bool, so any value is kept as loaded. Tests such as nUsed == 1 and
	/// nUsed != 0 give different answers when the sheet holds 2. IAPInfozData and ShopInfozData
	/// have an nUsed column of the same kind.
	/// </summary>
	[SerializeField] private int nused;
	[SerializeField] private int nbuyvalue;
	[SerializeField] private int namount;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nUsed { get { return nused; } set { nused = value; } }
	[ExposeProperty] public int nBuyValue { get { return nbuyvalue; } set { nbuyvalue = value; } }
	[ExposeProperty] public int nAmount { get { return namount; } set { namount = value; } }
}

[Serializable]
public class GirlEventInfoz : ScriptableObject
{
	public GirlEventInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GirlEventInfozData[0];
	}
}

[Serializable]
public class GirlEventInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int ntype;
	/// <summary>
	/// nConditionFavorMin and nConditionFavorMax are a stored pair in the same spirit as
	/// FavGirlFavorabilityInfozData's range. Nothing here checks their order or overlap with other
	/// rows.
	/// </summary>
	[SerializeField] private int nconditionfavormin;
	[SerializeField] private int nconditionfavormax;
	/// <summary>
	/// nTryCount, nBackground and nPresentIdx are bare ints. nPresentIdx is not checked against the
	/// present tables declared above.
	/// </summary>
	[SerializeField] private int ntrycount;
	[SerializeField] private int nbackground;
	[SerializeField] private int npresentidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty] public int nConditionFavorMin { get { return nconditionfavormin; } set { nconditionfavormin = value; } }
	[ExposeProperty] public int nConditionFavorMax { get { return nconditionfavormax; } set { nconditionfavormax = value; } }
	[ExposeProperty] public int nTryCount { get { return ntrycount; } set { ntrycount = value; } }
	[ExposeProperty] public int nBackground { get { return nbackground; } set { nbackground = value; } }
	[ExposeProperty] public int nPresentIdx { get { return npresentidx; } set { npresentidx = value; } }
}

[Serializable]
public class GirlScriptInfoz : ScriptableObject
{
	public GirlScriptInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GirlScriptInfozData[0];
	}
}

/// <summary>
/// GirlScriptInfozData stores only nIdx.
/// </summary>
[Serializable]
public class GirlScriptInfozData
{
	[SerializeField] private int nidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
}

[Serializable]
public class GirlInfoz : ScriptableObject
{
	public GirlInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GirlInfozData[0];
	}
}

[Serializable]
public class GirlInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// szVoiceFileName is kept as the raw string from the sheet. Nothing here checks it against
	/// files or appends an extension.
	/// </summary>
	[SerializeField] private string szvoicefilename = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szVoiceFileName { get { return szvoicefilename; } set { szvoicefilename = value; } }
}

[Serializable]
public class GirlTextureInfoz : ScriptableObject
{
	public GirlTextureInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GirlTextureInfozData[0];
	}
}

[Serializable]
public class GirlTextureInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// szName here is a string per texture row, while other tables refer to textures by int columns
	/// such as nGirlTextureIdx or by the string szGirlTexture in PlayingCardInfozData. No
	/// resolution between them happens here.
	/// </summary>
	[SerializeField] private string szname = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szName { get { return szname; } set { szname = value; } }
}

/// <summary>
/// GlobalInfo is still a table with an array of rows. OnEnable guarantees a non-null array but not
/// a row, so dataArray[0] on an empty table throws IndexOutOfRangeException, and callers reading
/// one row must check Length first.
/// </summary>
[Serializable]
public class GlobalInfo : ScriptableObject
{
	public GlobalInfoData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new GlobalInfoData[0];
	}
}

[Serializable]
public class GlobalInfoData
{
	/// <summary>
	/// ninfozversion is a plain int column. Nothing in this file compares it with anything.
	/// </summary>
	[SerializeField] private int ninfozversion;
	[SerializeField] private int nactiveskillcooltime;
	/// <summary>
	/// nFriendHelpCooltimeTick is the only long among the tick columns. Sums of int ticks stay int
	/// and can overflow: 2,000,000,000 + 2,000,000,000 wraps to -294,967,296 in an unchecked
	/// context, unless one operand is long first.
	/// </summary>
	[SerializeField] private long nfriendhelpcooltimetick;
	[SerializeField] private int nstpchargetick;
	[SerializeField] private int nstpcharge;
	[SerializeField] private int nchallengeresetcash;
	/// <summary>
	/// In the three per-element starting-card columns, the Idx4 suffix is part of the column name
	/// and not an array index.
	/// </summary>
	[SerializeField] private int nfirebegincardinfoidx4;
	[SerializeField] private int nwaterbegincardinfoidx4;
	[SerializeField] private int ntreebegincardinfoidx4;
	[SerializeField] private int ngirlcooltimetick;
	/// <summary>
	/// nMaxVIPLevel is a single number. VIPLevelInfozData has its own nVIPLevel rows, and nothing
	/// here checks that the two agree.
	/// </summary>
	[SerializeField] private int nmaxviplevel;
	[SerializeField] private int nusebuddyhelpghem;
	[SerializeField] private int nusebuddyhelpcash;
	[SerializeField] private int nmaxoperationbaserewardcnt;
	[SerializeField] private int noperationbasechargetick;
	[ExposeProperty] public int nInfozVersion { get { return ninfozversion; } set { ninfozversion = value; } }
	[ExposeProperty] public int nActiveSkillCooltime { get { return nactiveskillcooltime; } set { nactiveskillcooltime = value; } }
	[ExposeProperty] public long nFriendHelpCooltimeTick { get { return nfriendhelpcooltimetick; } set { nfriendhelpcooltimetick = value; } }
	[ExposeProperty] public int nSTPChargeTick { get { return nstpchargetick; } set { nstpchargetick = value; } }
	[ExposeProperty] public int nSTPCharge { get { return nstpcharge; } set { nstpcharge = value; } }
	[ExposeProperty] public int nChallengeResetCash { get { return nchallengeresetcash; } set { nchallengeresetcash = value; } }
	[ExposeProperty] public int nFireBeginCardInfoIdx4 { get { return nfirebegincardinfoidx4; } set { nfirebegincardinfoidx4 = value; } }
	[ExposeProperty] public int nWaterBeginCardInfoIdx4 { get { return nwaterbegincardinfoidx4; } set { nwaterbegincardinfoidx4 = value; } }
	[ExposeProperty] public int nTreeBeginCardInfoIdx4 { get { return ntreebegincardinfoidx4; } set { ntreebegincardinfoidx4 = value; } }
	[ExposeProperty] public int nGirlCooltimeTick { get { return ngirlcooltimetick; } set { ngirlcooltimetick = value; } }
	[ExposeProperty] public int nMaxVIPLevel { get { return nmaxviplevel; } set { nmaxviplevel = value; } }
	[ExposeProperty] public int nUseBuddyHelpGhem { get { return nusebuddyhelpghem; } set { nusebuddyhelpghem = value; } }
	[ExposeProperty] public int nUseBuddyHelpCash { get { return nusebuddyhelpcash; } set { nusebuddyhelpcash = value; } }
	[ExposeProperty] public int nMaxOperationBaseRewardCnt { get { return nmaxoperationbaserewardcnt; } set { nmaxoperationbaserewardcnt = value; } }
	[ExposeProperty] public int nOperationBaseChargeTick { get { return noperationbasechargetick; } set { noperationbasechargetick = value; } }
}

[Serializable]
public class IAPAmazonStoreInfoz : ScriptableObject
{
	public IAPAmazonStoreInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPAmazonStoreInfozData[0];
	}
}

/// <summary>
/// Six store row types declared here share this two-column shape of nIdx and szIAPCode, each as a
/// separate type with no common interface. Code that chooses a store at runtime has to branch over
/// the concrete types.
/// </summary>
[Serializable]
public class IAPAmazonStoreInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// szIAPCode matches the column name in IAPCurrencyInfozData and IAPCurrency2InfozData, but
	/// nothing here links them. A string comparison with == is ordinal and case-sensitive, so "ABC"
	/// and "abc" would not match.
	/// </summary>
	[SerializeField] private string sziapcode = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
}

[Serializable]
public class IAPAppleStoreInfoz : ScriptableObject
{
	public IAPAppleStoreInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPAppleStoreInfozData[0];
	}
}

/// <summary>
/// This table is identical in shape to the store table above it. A code string present in one store
/// table says nothing about the others, since each is loaded from its own asset.
/// </summary>
[Serializable]
public class IAPAppleStoreInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private string sziapcode = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
}

[Serializable]
public class IAPCulturelandInfoz : ScriptableObject
{
	public IAPCulturelandInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPCulturelandInfozData[0];
	}
}

/// <summary>
/// This row type repeats the nIdx and szIAPCode pair. Its szIAPCode defaults to empty, so an
/// unfilled code reads as an empty string rather than null.
/// </summary>
[Serializable]
public class IAPCulturelandInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private string sziapcode = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
}

[Serializable]
public class IAPGoogleStoreInfoz : ScriptableObject
{
	public IAPGoogleStoreInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPGoogleStoreInfozData[0];
	}
}

/// <summary>
/// Same two columns again. Duplicated szIAPCode values within one table are kept as separate rows.
/// </summary>
[Serializable]
public class IAPGoogleStoreInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private string sziapcode = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
}

[Serializable]
public class IAPNStoreInfoz : ScriptableObject
{
	public IAPNStoreInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPNStoreInfozData[0];
	}
}

/// <summary>
/// This is another copy of the store row shape. Its nIdx is independent of the nIdx values in the
/// other store tables.
/// </summary>
[Serializable]
public class IAPNStoreInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private string sziapcode = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
}

[Serializable]
public class IAPOneStoreInfoz : ScriptableObject
{
	public IAPOneStoreInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPOneStoreInfozData[0];
	}
}

/// <summary>
/// This is the last of the six store row types, with the same nIdx and szIAPCode columns.
/// </summary>
[Serializable]
public class IAPOneStoreInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private string sziapcode = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
}

[Serializable]
public class IAPCurrencyInfoz : ScriptableObject
{
	public IAPCurrencyInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPCurrencyInfozData[0];
	}
}

/// <summary>
/// IAPCurrencyInfozData has no nIdx; rows are identified only by the string szIAPCode.
/// </summary>
[Serializable]
public class IAPCurrencyInfozData
{
	[SerializeField] private string sziapcode = string.Empty;
	/// <summary>
	/// Prices are kept as strings exactly as written in the sheet, and nothing here parses them.
	/// Turning one into a number depends on culture: "1.234" parses as 1234 under a culture using
	/// '.' for grouping, and as 1.234 under the invariant culture.
	/// </summary>
	[SerializeField] private string szprice_kr = string.Empty;
	[SerializeField] private string szprice_jp = string.Empty;
	[SerializeField] private string szprice_usd = string.Empty;
	[SerializeField] private string szprice_eur = string.Empty;
	[SerializeField] private string szprice_gbp = string.Empty;
	[SerializeField] private string szpreprice_kr = string.Empty;
	[SerializeField] private string szpreprice_jp = string.Empty;
	/// <summary>
	/// The _kr and _jp suffixes are lowercase in the property names while USD, EUR and GBP are
	/// uppercase. The fields are all lowercase, so only the property spelling differs.
	/// </summary>
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
	[ExposeProperty] public string szPrice_kr { get { return szprice_kr; } set { szprice_kr = value; } }
	[ExposeProperty] public string szPrice_jp { get { return szprice_jp; } set { szprice_jp = value; } }
	[ExposeProperty] public string szPrice_USD { get { return szprice_usd; } set { szprice_usd = value; } }
	[ExposeProperty] public string szPrice_EUR { get { return szprice_eur; } set { szprice_eur = value; } }
	[ExposeProperty] public string szPrice_GBP { get { return szprice_gbp; } set { szprice_gbp = value; } }
	[ExposeProperty] public string szPrePrice_kr { get { return szpreprice_kr; } set { szpreprice_kr = value; } }
	[ExposeProperty] public string szPrePrice_jp { get { return szpreprice_jp; } set { szpreprice_jp = value; } }
}

[Serializable]
public class IAPCurrency2Infoz : ScriptableObject
{
	public IAPCurrency2InfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPCurrency2InfozData[0];
	}
}

/// <summary>
/// IAPCurrency2InfozData repeats every column of IAPCurrencyInfozData and adds szPrePrice for USD,
/// EUR and GBP. The types are unrelated, so a row of one cannot be passed where the other is
/// expected.
/// </summary>
[Serializable]
public class IAPCurrency2InfozData
{
	[SerializeField] private string sziapcode = string.Empty;
	[SerializeField] private string szprice_kr = string.Empty;
	[SerializeField] private string szprice_jp = string.Empty;
	[SerializeField] private string szprice_usd = string.Empty;
	[SerializeField] private string szprice_eur = string.Empty;
	[SerializeField] private string szprice_gbp = string.Empty;
	[SerializeField] private string szpreprice_kr = string.Empty;
	[SerializeField] private string szpreprice_jp = string.Empty;
	[SerializeField] private string szpreprice_usd = string.Empty;
	[SerializeField] private string szpreprice_eur = string.Empty;
	[SerializeField] private string szpreprice_gbp = string.Empty;
	[ExposeProperty] public string szIAPCode { get { return sziapcode; } set { sziapcode = value; } }
	[ExposeProperty] public string szPrice_kr { get { return szprice_kr; } set { szprice_kr = value; } }
	[ExposeProperty] public string szPrice_jp { get { return szprice_jp; } set { szprice_jp = value; } }
	[ExposeProperty] public string szPrice_USD { get { return szprice_usd; } set { szprice_usd = value; } }
	[ExposeProperty] public string szPrice_EUR { get { return szprice_eur; } set { szprice_eur = value; } }
	[ExposeProperty] public string szPrice_GBP { get { return szprice_gbp; } set { szprice_gbp = value; } }
	[ExposeProperty] public string szPrePrice_kr { get { return szpreprice_kr; } set { szpreprice_kr = value; } }
	[ExposeProperty] public string szPrePrice_jp { get { return szpreprice_jp; } set { szpreprice_jp = value; } }
	[ExposeProperty] public string szPrePrice_USD { get { return szpreprice_usd; } set { szpreprice_usd = value; } }
	[ExposeProperty] public string szPrePrice_EUR { get { return szpreprice_eur; } set { szpreprice_eur = value; } }
	[ExposeProperty] public string szPrePrice_GBP { get { return szpreprice_gbp; } set { szpreprice_gbp = value; } }
}

[Serializable]
public class IAPInfoz : ScriptableObject
{
	public IAPInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new IAPInfozData[0];
	}
}

/// <summary>
/// IAPInfozData mixes numeric columns with two strings, and every value is stored exactly as
/// loaded.
/// </summary>
[Serializable]
public class IAPInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nitemtype;
	/// <summary>
	/// nValue, nBonusValue and nNeedCash are separate ints. Any total built from them is int
	/// arithmetic, so a very large sheet value can overflow unless it is widened to long first.
	/// </summary>
	[SerializeField] private int nvalue;
	[SerializeField] private int nbonusvalue;
	[SerializeField] private int nneedcash;
	[SerializeField] private int ntag;
	[SerializeField] private int ntagvalue;
	[SerializeField] private int nused;
	/// <summary>
	/// szAndroidKey is a separate string from the store tables' szIAPCode, and nothing here relates
	/// the two.
	/// </summary>
	[SerializeField] private string szandroidkey = string.Empty;
	[SerializeField] private string szitemname = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nItemType { get { return nitemtype; } set { nitemtype = value; } }
	[ExposeProperty] public int nValue { get { return nvalue; } set { nvalue = value; } }
	[ExposeProperty] public int nBonusValue { get { return nbonusvalue; } set { nbonusvalue = value; } }
	[ExposeProperty] public int nNeedCash { get { return nneedcash; } set { nneedcash = value; } }
	[ExposeProperty] public int nTag { get { return ntag; } set { ntag = value; } }
	[ExposeProperty] public int nTagValue { get { return ntagvalue; } set { ntagvalue = value; } }
	[ExposeProperty] public int nUsed { get { return nused; } set { nused = value; } }
	[ExposeProperty] public string szAndroidKey { get { return szandroidkey; } set { szandroidkey = value; } }
	[ExposeProperty] public string szItemName { get { return szitemname; } set { szitemname = value; } }
}

[Serializable]
public class InfozBranch : ScriptableObject
{
	public InfozBranchData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new InfozBranchData[0];
	}
}

/// <summary>
/// InfozBranchData rows are keyed by the string szKey instead of an nIdx.
/// </summary>
[Serializable]
public class InfozBranchData
{
	/// <summary>
	/// Duplicate szKey values are kept as separate rows. A Dictionary built from them with Add
	/// would throw ArgumentException on the second duplicate, while assignment through the indexer
	/// would keep the last one.
	/// </summary>
	[SerializeField] private string szkey = string.Empty;
	[SerializeField] private string szjp_google = string.Empty;
	[ExposeProperty] public string szKey { get { return szkey; } set { szkey = value; } }
	[ExposeProperty] public string szJP_Google { get { return szjp_google; } set { szjp_google = value; } }
}

[Serializable]
public class MissionValueInfoz : ScriptableObject
{
	public MissionValueInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new MissionValueInfozData[0];
	}
}

/// <summary>
/// nMissionType, nStageNum, nMissionNum and nFormationNum sit beside nIdx. StageInfozData repeats
/// nMissionType and nStageNum, but no key or link between the two tables is declared here.
/// </summary>
[Serializable]
public class MissionValueInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nmissiontype;
	[SerializeField] private int nstagenum;
	[SerializeField] private int nmissionnum;
	[SerializeField] private int nformationnum;
	/// <summary>
	/// fHpFactor is a float column with no bounds. A value of 0 scales anything it multiplies to 0,
	/// and a negative value flips the sign.
	/// </summary>
	[SerializeField] private float fhpfactor;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nMissionType { get { return nmissiontype; } set { nmissiontype = value; } }
	[ExposeProperty] public int nStageNum { get { return nstagenum; } set { nstagenum = value; } }
	[ExposeProperty] public int nMissionNum { get { return nmissionnum; } set { nmissionnum = value; } }
	[ExposeProperty] public int nFormationNum { get { return nformationnum; } set { nformationnum = value; } }
	[ExposeProperty] public float fHpFactor { get { return fhpfactor; } set { fhpfactor = value; } }
}

[Serializable]
public class MovingPatternInfoz : ScriptableObject
{
	public MovingPatternInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new MovingPatternInfozData[0];
	}
}

/// <summary>
/// MovingPatternInfozData stores only nIdx.
/// </summary>
[Serializable]
public class MovingPatternInfozData
{
	[SerializeField] private int nidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
}

[Serializable]
public class PVPInfoz : ScriptableObject
{
	public PVPInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new PVPInfozData[0];
	}
}

/// <summary>
/// PVPInfozData lists two cost columns side by side. Both are stored independently, so a row may
/// set either, both or neither.
/// </summary>
[Serializable]
public class PVPInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nneedcash;
	[SerializeField] private int nneedghem;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nNeedCash { get { return nneedcash; } set { nneedcash = value; } }
	[ExposeProperty] public int nNeedGhem { get { return nneedghem; } set { nneedghem = value; } }
}

[Serializable]
public class PassiveSkillInfoz : ScriptableObject
{
	public PassiveSkillInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new PassiveSkillInfozData[0];
	}
}

[Serializable]
public class PassiveSkillInfozData
{
	[SerializeField] private int nidx;
	/// <summary>
	/// nStringIdx is an int, while StringInfozData rows are keyed by the string szKey. Nothing in
	/// this file converts one to the other.
	/// </summary>
	[SerializeField] private int nstringidx;
	[SerializeField] private int ntype;
	/// <summary>
	/// fValue is the only float column in this row. How nType changes its use is not defined in
	/// this file.
	/// </summary>
	[SerializeField] private float fvalue;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nStringIdx { get { return nstringidx; } set { nstringidx = value; } }
	[ExposeProperty] public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty] public float fValue { get { return fvalue; } set { fvalue = value; } }
}

[Serializable]
public class PlayerTitleInfoz : ScriptableObject
{
	public PlayerTitleInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new PlayerTitleInfozData[0];
	}
}

/// <summary>
/// PlayerTitleInfozData stores only nIdx.
/// </summary>
[Serializable]
public class PlayerTitleInfozData
{
	[SerializeField] private int nidx;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
}

[Serializable]
public class PlayingCardInfoz : ScriptableObject
{
	public PlayingCardInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new PlayingCardInfozData[0];
	}
}

/// <summary>
/// PlayingCardInfozData is the widest row here, and every column is independent. No relations among
/// them, such as nBaseLevel not exceeding nMaxLevel, are enforced in this class.
/// </summary>
[Serializable]
public class PlayingCardInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int ntype;
	[SerializeField] private int nstar;
	[SerializeField] private int nsubstar;
	[SerializeField] private int ntag;
	[SerializeField] private int nelementaltype;
	[SerializeField] private int ngirlidx;
	[SerializeField] private int nplaneidx;
	[SerializeField] private int nname_idx;
	[SerializeField] private int nbasecardidx;
	[SerializeField] private int nbaselevel;
	[SerializeField] private int nmaxlevel;
	[SerializeField] private int nexp;
	[SerializeField] private int ninitluck;
	[SerializeField] private int nevolutioncost;
	[SerializeField] private int nevolveidx;
	/// <summary>
	/// The five material slots are separate columns, not an array. A loop over them must list the
	/// five properties explicitly, and an unused slot reads as whatever the sheet holds, or 0 if
	/// the field is never set.
	/// </summary>
	[SerializeField] private int nmaterialidx0;
	[SerializeField] private int nmaterialidx1;
	[SerializeField] private int nmaterialidx2;
	[SerializeField] private int nmaterialidx3;
	[SerializeField] private int nmaterialidx4;
	[SerializeField] private int ntranscend;
	[SerializeField] private int ntranscendcost;
	[SerializeField] private int ncompletepiece;
	[SerializeField] private int nresaleprice;
	[SerializeField] private int nsubweapon;
	[SerializeField] private int nactiveskillidx;
	/// <summary>
	/// The 1 suffix is part of the name; this row has no nPassiveSkillIdx0.
	/// </summary>
	[SerializeField] private int npassiveskillidx1;
	[SerializeField] private int ngachainfozidx;
	[SerializeField] private int nbulletstyle;
	[SerializeField] private int nbulletrepeat;
	/// <summary>
	/// The float columns fIgnoreDefense, fAttackSpeed, fShortDelay, fLongDelay and
	/// fBulletDamageFactor keep fractions as loaded. Comparing them for exact equality after
	/// arithmetic can fail, since 0.1f + 0.2f is not exactly 0.3f.
	/// </summary>
	[SerializeField] private float fignoredefense;
	[SerializeField] private float fattackspeed;
	[SerializeField] private float fshortdelay;
	[SerializeField] private float flongdelay;
	[SerializeField] private float fbulletdamagefactor;
	/// <summary>
	/// szGirlTexture is a string, unlike BossCutSceneInfozData's int nGirlTextureIdx, and neither
	/// is resolved here.
	/// </summary>
	[SerializeField] private string szgirltexture = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nType { get { return ntype; } set { ntype = value; } }
	[ExposeProperty] public int nStar { get { return nstar; } set { nstar = value; } }
	[ExposeProperty] public int nSubStar { get { return nsubstar; } set { nsubstar = value; } }
	[ExposeProperty] public int nTag { get { return ntag; } set { ntag = value; } }
	[ExposeProperty] public int nElementalType { get { return nelementaltype; } set { nelementaltype = value; } }
	[ExposeProperty] public int nGirlIdx { get { return ngirlidx; } set { ngirlidx = value; } }
	[ExposeProperty] public int nPlaneIdx { get { return nplaneidx; } set { nplaneidx = value; } }
	[ExposeProperty] public int nName_Idx { get { return nname_idx; } set { nname_idx = value; } }
	[ExposeProperty] public int nBaseCardIdx { get { return nbasecardidx; } set { nbasecardidx = value; } }
	[ExposeProperty] public int nBaseLevel { get { return nbaselevel; } set { nbaselevel = value; } }
	[ExposeProperty] public int nMaxLevel { get { return nmaxlevel; } set { nmaxlevel = value; } }
	[ExposeProperty] public int nExp { get { return nexp; } set { nexp = value; } }
	[ExposeProperty] public int nInitLuck { get { return ninitluck; } set { ninitluck = value; } }
	[ExposeProperty] public int nEvolutionCost { get { return nevolutioncost; } set { nevolutioncost = value; } }
	[ExposeProperty] public int nEvolveIdx { get { return nevolveidx; } set { nevolveidx = value; } }
	[ExposeProperty] public int nMaterialIdx0 { get { return nmaterialidx0; } set { nmaterialidx0 = value; } }
	[ExposeProperty] public int nMaterialIdx1 { get { return nmaterialidx1; } set { nmaterialidx1 = value; } }
	[ExposeProperty] public int nMaterialIdx2 { get { return nmaterialidx2; } set { nmaterialidx2 = value; } }
	[ExposeProperty] public int nMaterialIdx3 { get { return nmaterialidx3; } set { nmaterialidx3 = value; } }
	[ExposeProperty] public int nMaterialIdx4 { get { return nmaterialidx4; } set { nmaterialidx4 = value; } }
	[ExposeProperty] public int nTranscend { get { return ntranscend; } set { ntranscend = value; } }
	[ExposeProperty] public int nTranscendCost { get { return ntranscendcost; } set { ntranscendcost = value; } }
	[ExposeProperty] public int nCompletePiece { get { return ncompletepiece; } set { ncompletepiece = value; } }
	[ExposeProperty] public int nResalePrice { get { return nresaleprice; } set { nresaleprice = value; } }
	[ExposeProperty] public int nSubWeapon { get { return nsubweapon; } set { nsubweapon = value; } }
	[ExposeProperty] public int nActiveSkillIdx { get { return nactiveskillidx; } set { nactiveskillidx = value; } }
	[ExposeProperty] public int nPassiveSkillIdx1 { get { return npassiveskillidx1; } set { npassiveskillidx1 = value; } }
	[ExposeProperty] public int nGachaInfozIdx { get { return ngachainfozidx; } set { ngachainfozidx = value; } }
	[ExposeProperty] public int nBulletStyle { get { return nbulletstyle; } set { nbulletstyle = value; } }
	[ExposeProperty] public int nBulletRepeat { get { return nbulletrepeat; } set { nbulletrepeat = value; } }
	[ExposeProperty] public float fIgnoreDefense { get { return fignoredefense; } set { fignoredefense = value; } }
	[ExposeProperty] public float fAttackSpeed { get { return fattackspeed; } set { fattackspeed = value; } }
	[ExposeProperty] public float fShortDelay { get { return fshortdelay; } set { fshortdelay = value; } }
	[ExposeProperty] public float fLongDelay { get { return flongdelay; } set { flongdelay = value; } }
	[ExposeProperty] public float fBulletDamageFactor { get { return fbulletdamagefactor; } set { fbulletdamagefactor = value; } }
	[ExposeProperty] public string szGirlTexture { get { return szgirltexture; } set { szgirltexture = value; } }
}

[Serializable]
public class PopupInfoz : ScriptableObject
{
	public PopupInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new PopupInfozData[0];
	}
}

/// <summary>
/// PopupInfozData stores its start and end dates as six separate ints, not as a DateTime.
/// </summary>
[Serializable]
public class PopupInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int npos;
	[SerializeField] private int naction;
	[SerializeField] private int ntargetidx;
	/// <summary>
	/// Nothing here validates the date parts. Building a DateTime from them throws
	/// ArgumentOutOfRangeException when a part is out of range: a month of 0, which an unset int
	/// field holds, or day 31 in month 4, both throw.
	/// </summary>
	[SerializeField] private int nstart_year;
	[SerializeField] private int nstart_month;
	[SerializeField] private int nstart_day;
	[SerializeField] private int nend_year;
	[SerializeField] private int nend_month;
	[SerializeField] private int nend_day;
	/// <summary>
	/// szTextureName is the only string column. Together with nPos, nAction and nTargetIdx it is
	/// stored exactly as loaded.
	/// </summary>
	[SerializeField] private string sztexturename = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nPos { get { return npos; } set { npos = value; } }
	[ExposeProperty] public int nAction { get { return naction; } set { naction = value; } }
	[ExposeProperty] public int nTargetIdx { get { return ntargetidx; } set { ntargetidx = value; } }
	[ExposeProperty] public int nStart_Year { get { return nstart_year; } set { nstart_year = value; } }
	[ExposeProperty] public int nStart_Month { get { return nstart_month; } set { nstart_month = value; } }
	[ExposeProperty] public int nStart_Day { get { return nstart_day; } set { nstart_day = value; } }
	[ExposeProperty] public int nEnd_Year { get { return nend_year; } set { nend_year = value; } }
	[ExposeProperty] public int nEnd_Month { get { return nend_month; } set { nend_month = value; } }
	[ExposeProperty] public int nEnd_Day { get { return nend_day; } set { nend_day = value; } }
	[ExposeProperty] public string szTextureName { get { return sztexturename; } set { sztexturename = value; } }
}

[Serializable]
public class ShopInfoz : ScriptableObject
{
	public ShopInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new ShopInfozData[0];
	}
}

/// <summary>
/// ShopInfozData shares nTag and nTagValue with IAPInfozData and nBuyType with GachaInfozData. The
/// classes are unrelated, so these same-named columns are only parallel.
/// </summary>
[Serializable]
public class ShopInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nused;
	[SerializeField] private int nactiveshop;
	[SerializeField] private int nbuytype;
	[SerializeField] private int nbuyvalue;
	[SerializeField] private int niteminfoidx;
	[SerializeField] private int namount;
	[SerializeField] private int ntag;
	[SerializeField] private int ntagvalue;
	[SerializeField] private string szitemname = string.Empty;
	/// <summary>
	/// szItemName_key sits beside the plain szItemName, and both default to empty. StringInfozData
	/// is keyed by the string szKey, but no lookup between them is made here.
	/// </summary>
	[SerializeField] private string szitemname_key = string.Empty;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nUsed { get { return nused; } set { nused = value; } }
	[ExposeProperty] public int nActiveShop { get { return nactiveshop; } set { nactiveshop = value; } }
	[ExposeProperty] public int nBuyType { get { return nbuytype; } set { nbuytype = value; } }
	[ExposeProperty] public int nBuyValue { get { return nbuyvalue; } set { nbuyvalue = value; } }
	[ExposeProperty] public int nItemInfoIdx { get { return niteminfoidx; } set { niteminfoidx = value; } }
	[ExposeProperty] public int nAmount { get { return namount; } set { namount = value; } }
	[ExposeProperty] public int nTag { get { return ntag; } set { ntag = value; } }
	[ExposeProperty] public int nTagValue { get { return ntagvalue; } set { ntagvalue = value; } }
	[ExposeProperty] public string szItemName { get { return szitemname; } set { szitemname = value; } }
	[ExposeProperty] public string szItemName_key { get { return szitemname_key; } set { szitemname_key = value; } }
}

[Serializable]
public class StageInfoz : ScriptableObject
{
	public StageInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new StageInfozData[0];
	}
}

/// <summary>
/// StageInfozData combines nMissionType and nStageNum with eight nEnter columns.
/// </summary>
[Serializable]
public class StageInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nmissiontype;
	[SerializeField] private int nstagenum;
	/// <summary>
	/// Each nEnter column is its own int. Code that selects one by a runtime value needs an
	/// explicit mapping to the property, since no indexer or array exists.
	/// </summary>
	[SerializeField] private int nenterfire;
	[SerializeField] private int nenterwood;
	[SerializeField] private int nenterwater;
	[SerializeField] private int nenterlight;
	[SerializeField] private int nenterdark;
	[SerializeField] private int nentersf;
	[SerializeField] private int nenternf;
	[SerializeField] private int nenterac;
	[SerializeField] private int nenterdb;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nMissionType { get { return nmissiontype; } set { nmissiontype = value; } }
	[ExposeProperty] public int nStageNum { get { return nstagenum; } set { nstagenum = value; } }
	[ExposeProperty] public int nEnterFire { get { return nenterfire; } set { nenterfire = value; } }
	[ExposeProperty] public int nEnterWood { get { return nenterwood; } set { nenterwood = value; } }
	[ExposeProperty] public int nEnterWater { get { return nenterwater; } set { nenterwater = value; } }
	[ExposeProperty] public int nEnterLight { get { return nenterlight; } set { nenterlight = value; } }
	[ExposeProperty] public int nEnterDark { get { return nenterdark; } set { nenterdark = value; } }
	[ExposeProperty] public int nEnterSF { get { return nentersf; } set { nentersf = value; } }
	[ExposeProperty] public int nEnterNF { get { return nenternf; } set { nenternf = value; } }
	[ExposeProperty] public int nEnterAC { get { return nenterac; } set { nenterac = value; } }
	[ExposeProperty] public int nEnterDB { get { return nenterdb; } set { nenterdb = value; } }
}

[Serializable]
public class StringInfoz : ScriptableObject
{
	public StringInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new StringInfozData[0];
	}
}

/// <summary>
/// StringInfozData is a keyed text table with one string column per language after szKey.
/// </summary>
[Serializable]
public class StringInfozData
{
	[SerializeField] private string szkey = string.Empty;
	/// <summary>
	/// Choosing a language at runtime needs an explicit switch over these properties. Since a
	/// setter can store null, a fallback test should use string.IsNullOrEmpty rather than checking
	/// for null alone.
	/// </summary>
	[SerializeField] private string szstring_kr = string.Empty;
	[SerializeField] private string szstring_jp = string.Empty;
	[SerializeField] private string szstring_en = string.Empty;
	[SerializeField] private string szstring_cn = string.Empty;
	[SerializeField] private string szstring_ru = string.Empty;
	[SerializeField] private string szstring_th = string.Empty;
	[SerializeField] private string szstring_vn = string.Empty;
	[SerializeField] private string szstring_id = string.Empty;
	[SerializeField] private string szstring_tr = string.Empty;
	[SerializeField] private string szstring_de = string.Empty;
	[ExposeProperty] public string szKey { get { return szkey; } set { szkey = value; } }
	[ExposeProperty] public string szString_kr { get { return szstring_kr; } set { szstring_kr = value; } }
	[ExposeProperty] public string szString_jp { get { return szstring_jp; } set { szstring_jp = value; } }
	[ExposeProperty] public string szString_en { get { return szstring_en; } set { szstring_en = value; } }
	[ExposeProperty] public string szString_cn { get { return szstring_cn; } set { szstring_cn = value; } }
	[ExposeProperty] public string szString_ru { get { return szstring_ru; } set { szstring_ru = value; } }
	[ExposeProperty] public string szString_th { get { return szstring_th; } set { szstring_th = value; } }
	[ExposeProperty] public string szString_vn { get { return szstring_vn; } set { szstring_vn = value; } }
	[ExposeProperty] public string szString_id { get { return szstring_id; } set { szstring_id = value; } }
	[ExposeProperty] public string szString_tr { get { return szstring_tr; } set { szstring_tr = value; } }
	[ExposeProperty] public string szString_de { get { return szstring_de; } set { szstring_de = value; } }
}

[Serializable]
public class VIPLevelInfoz : ScriptableObject
{
	public VIPLevelInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new VIPLevelInfozData[0];
	}
}

/// <summary>
/// VIPLevelInfozData has no nIdx; rows are told apart by nVIPLevel. Nothing here checks that the
/// levels run in order or without gaps.
/// </summary>
[Serializable]
public class VIPLevelInfozData
{
	[SerializeField] private int nviplevel;
	[SerializeField] private int nneedpoint;
	[SerializeField] private int nmaxstp;
	[SerializeField] private int nmaxfp;
	[SerializeField] private int nmaxhavecard;
	/// <summary>
	/// The rate and bonus columns are whole numbers. Scaling an int by one with integer arithmetic
	/// truncates, so 7 * 90 / 100 gives 6, and the order matters: 7 * (90 / 100) gives 0.
	/// </summary>
	[SerializeField] private int ngirldatecooltimerate;
	[SerializeField] private int nupgradeghem;
	[SerializeField] private int nghembonus;
	[SerializeField] private int ncashbonus;
	[SerializeField] private int nspecialmissionstp;
	[SerializeField] private int ndailycashgacha;
	[SerializeField] private int nraidcashreset;
	[SerializeField] private int nspecialshop;
	[SerializeField] private int nspecialgacha;
	[ExposeProperty] public int nVIPLevel { get { return nviplevel; } set { nviplevel = value; } }
	[ExposeProperty] public int nNeedPoint { get { return nneedpoint; } set { nneedpoint = value; } }
	[ExposeProperty] public int nMaxSTP { get { return nmaxstp; } set { nmaxstp = value; } }
	[ExposeProperty] public int nMaxFP { get { return nmaxfp; } set { nmaxfp = value; } }
	[ExposeProperty] public int nMaxHaveCard { get { return nmaxhavecard; } set { nmaxhavecard = value; } }
	[ExposeProperty] public int nGirlDateCoolTimeRate { get { return ngirldatecooltimerate; } set { ngirldatecooltimerate = value; } }
	[ExposeProperty] public int nUpgradeGhem { get { return nupgradeghem; } set { nupgradeghem = value; } }
	[ExposeProperty] public int nGhemBonus { get { return nghembonus; } set { nghembonus = value; } }
	[ExposeProperty] public int nCashBonus { get { return ncashbonus; } set { ncashbonus = value; } }
	[ExposeProperty] public int nSpecialMissionSTP { get { return nspecialmissionstp; } set { nspecialmissionstp = value; } }
	[ExposeProperty] public int nDailyCashGacha { get { return ndailycashgacha; } set { ndailycashgacha = value; } }
	[ExposeProperty] public int nRaidCashReset { get { return nraidcashreset; } set { nraidcashreset = value; } }
	[ExposeProperty] public int nSpecialShop { get { return nspecialshop; } set { nspecialshop = value; } }
	[ExposeProperty] public int nSpecialGacha { get { return nspecialgacha; } set { nspecialgacha = value; } }
}

[Serializable]
public class SetDeckInfoz : ScriptableObject
{
	public SetDeckInfozData[] dataArray;

	private void OnEnable()
	{
		if (dataArray == null) dataArray = new SetDeckInfozData[0];
	}
}

/// <summary>
/// SetDeckInfozData stores nClass beside five card slots.
/// </summary>
[Serializable]
public class SetDeckInfozData
{
	[SerializeField] private int nidx;
	[SerializeField] private int nclass;
	/// <summary>
	/// The five card slots are fixed columns rather than an array. A loop over them must name all
	/// five properties, and a duplicated card value across slots is kept as loaded.
	/// </summary>
	[SerializeField] private int ncardidx0;
	[SerializeField] private int ncardidx1;
	[SerializeField] private int ncardidx2;
	[SerializeField] private int ncardidx3;
	[SerializeField] private int ncardidx4;
	[ExposeProperty] public int nIdx { get { return nidx; } set { nidx = value; } }
	[ExposeProperty] public int nClass { get { return nclass; } set { nclass = value; } }
	[ExposeProperty] public int nCardIdx0 { get { return ncardidx0; } set { ncardidx0 = value; } }
	[ExposeProperty] public int nCardIdx1 { get { return ncardidx1; } set { ncardidx1 = value; } }
	[ExposeProperty] public int nCardIdx2 { get { return ncardidx2; } set { ncardidx2 = value; } }
	[ExposeProperty] public int nCardIdx3 { get { return ncardidx3; } set { ncardidx3 = value; } }
	[ExposeProperty] public int nCardIdx4 { get { return ncardidx4; } set { ncardidx4 = value; } }
}
