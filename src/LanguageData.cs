/*
 * Keeps the game's localized text tables in static lists and dictionaries, and answers lookups by
 * string key or by row index. PreLoad fills only the UI table, from a resource copy, so UIString
 * works early. Load then reads every table once, guarded by isLoaded. ChangeLanguage clears that
 * guard, saves the new choice to PlayerPrefs, runs Load again and then refreshes fonts and labels.
 * Every table passes through LoadDictionary or LoadList, which pick one column per row for the
 * current Language, falling back to English and then Korean when a cell is empty or "-". Missing
 * keys and out-of-range indexes are logged and answered with an empty string, and per-girl script
 * tables are read only on first request.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


//--------------------------------------------------------
// 언어에 대한 전체적인 데이터 클래스
//--------------------------------------------------------
public class LanguageData
{
	/// <summary>
	/// Current language, normally read through the Language property, which sets it to Japanese on
	/// the first read while IsInit is false. GetLanguage returns this field directly without that
	/// step, so before any Language read it holds the enum's default value.
	/// </summary>
	static Language language;

	/// <summary>
	/// Guard for Load. It becomes true as soon as Load starts, so later calls return at once until
	/// ChangeLanguage resets it. UIString also accepts it as a sign that the UI table has been
	/// filled.
	/// </summary>
	private static bool isLoaded = false;
	/// <summary>
	/// Set only by InitLanguage. While it is false, the next read of Language forces the language
	/// to Japanese.
	/// </summary>
	private static bool IsInit = false;

	#region UI
	/// <summary>
	/// Table name handed to both GameData loaders: the resource loader in PreLoadUIString and the
	/// regular loader in LoadUIString.
	/// </summary>
	static readonly string uiStringInfozPath = "UIStringInfoz";
	/// <summary>
	/// Key-to-text map for UI labels. PreLoadUIString fills it first, and LoadUIString replaces it
	/// once the regular table is available.
	/// </summary>
	private static Dictionary<string, string> uiStringDic = new Dictionary<string, string>();

	/// <summary>
	/// Lets the plain UIString overload answer before Load has run. It is set when PreLoadUIString
	/// finishes.
	/// </summary>
	private static bool isPreLoaded = false;
	#endregion
	#region MissionName
	static readonly string missionNameStringInfozPath = "MissionNameStringInfoz";
	private static Dictionary<string, string> missionNameStringDic = new Dictionary<string, string>();
	#endregion
	#region CardName
	static readonly string cardNameStringInfozPath = "CardNameStringInfoz";
	/// <summary>
	/// Index-addressed tables such as this one hold one entry per table row, in row order, so an
	/// index passed to a lookup is a row number of the table.
	/// </summary>
	private static List<string> cardNameStringList = new List<string>();
	#endregion
	#region CardDesc
	static readonly string cardDescStringInfozPath = "CardDescStringInfoz";
	private static List<string> cardDescStringList = new List<string>();
	#endregion
	#region GirlName
	static readonly string girlNameStringInfozPath = "GirlNameStringInfoz";
	private static List<string> girlNameStringList = new List<string>();
	#endregion
	#region Achievement
	#region Title
	static readonly string AchievementTitleStringInfozPath = "AchievementTitleStringInfoz";
	private static List<string> achievementTitleStringList = new List<string>();
	#endregion
	#region Desc
	static readonly string AchievementDescStringInfozPath = "AchievementDescStringInfoz";
	private static List<string> achievementDescStringList = new List<string>();
	#endregion
	#endregion
	#region PlayerTitle
	#region Title
	static readonly string PlayerTitleStringInfozPath = "PlayerTitleStringInfoz";
	private static List<string> playerTitleStringList = new List<string>();
	#endregion
	#region Desc
	static readonly string PlayerTitleDescStringInfozPath = "PlayerTitleDescStringInfoz";
	private static List<string> playerTitleDescStringList = new List<string>();
	#endregion
	#endregion
	#region RaidName
	static readonly string RaidNameStringInfozPath = "RaidNameStringInfoz";
	private static List<string> raidNameStringList = new List<string>();
	#endregion
	#region EnemyNmae
	static readonly string EnemyNameStringInfozPath = "EnemyNameStringInfoz";
	private static Dictionary<string, string> enemyNameStringDict = new Dictionary<string, string>();
	#endregion
	#region TutorialString
	static readonly string TutorialStringInfozPath = "TutorialStringInfoz";
	private static Dictionary<string, string> tutorialStringList = new Dictionary<string, string>();
	#endregion
	#region FavGirlJobString
	static readonly string FavGirlJobStringInfozPath = "FavGirlJobStringInfoz";
	private static Dictionary<string, string> favGirlJobStringList = new Dictionary<string, string>();
	#endregion
	#region FavGirlCharacterString
	static readonly string FavGirlCharacterStringInfozPath = "FavGirlCharacterStringInfoz";
	private static Dictionary<string, string> favGirlCharacterStringList = new Dictionary<string, string>();
	#endregion
	#region FavGirlLocationString
	static readonly string FavGirlLocationStringInfozPath = "FavGirlLocationStringInfoz";
	private static Dictionary<string, string> favGirlLocationStringDict = new Dictionary<string, string>();
	/// <summary>
	/// Holds the same rows as favGirlLocationStringDict, kept by position so a location can be
	/// found by number as well as by key.
	/// </summary>
	private static List<string> favGirlLocationStringList = new List<string>();
	#endregion
	#region ActiveSkillNameString
	static readonly string ActiveSkillNameStringInfozPath = "ActiveSkillNameStringInfoz";
	private static List<string> activeSkillNameStringList = new List<string>();
	#endregion
	#region ActiveSkillDescString
	static readonly string ActiveSkillDescStringInfozPath = "ActiveSkillDescStringInfoz";
	private static List<string> activeSkillDescStringList = new List<string>();
	#endregion
	#region PassiveSkillNameString
	static readonly string PassiveSkillNameStringInfozPath = "PassiveSkillNameStringInfoz";
	private static List<string> passiveSkillNameStringList = new List<string>();
	#endregion
	#region PassiveSkillDescString
	static readonly string PassiveSkillDescStringInfozPath = "PassiveSkillDescStringInfoz";
	private static List<string> passiveSkillDescStringList = new List<string>();
	#endregion
	#region WingmanNameString
	static readonly string WingmanNameStringInfozPath = "WingmanNameStringInfoz";
	private static List<string> wingmanNameStringList = new List<string>();
	#endregion
	#region WingmanDescString
	static readonly string WingmanDescStringInfozPath = "WingmanDescStringInfoz";
	private static List<string> wingmanDescStringList = new List<string>();
	#endregion
	#region GirlPresentString
	static readonly string GirlPresentStringInfozPath = "GirlPresentStringInfoz";
	private static List<string> girlPresentStringList = new List<string>();
	#endregion
	#region ScriptString
	/// <summary>
	/// Composite format with the girl index as argument. For example, 7 gives
	/// "Girl_007_ScriptStringInfoz", while 1234 gives "Girl_1234_ScriptStringInfoz" because 000
	/// pads to at least three digits and does not truncate.
	/// </summary>
	static readonly string GirlScriptStringInfozPathFormat = "Girl_{0:000}_ScriptStringInfoz";
	/// <summary>
	/// Per-girl script lines keyed by girl index. An entry exists once it has been requested, even
	/// when its table could not be read; in that case the list is empty.
	/// </summary>
	private static Dictionary<int, List<string>> girlScriptStrings = new Dictionary<int, List<string>>();
	#endregion
	#region GameTip
	static readonly string GameTipStringInfozPath = "GameTipStringInfoz";
	private static List<string> gameTipStrings = new List<string>();
	#endregion
	#region ServerMsg
	/// <summary>
	/// Passed to the loader as a plain table name. The keys inside have the form built by
	/// GetServerMsgString.
	/// </summary>
	static readonly string ServerMsgStringInfozPathFormat = "ServerMsgStringInfoz";
	private static Dictionary<string, string> serverMsgStrings = new Dictionary<string, string>();
	#endregion
	#region SetDeckNameString
	static readonly string SetDeckNameStringInfozPath = "SetDeckNameStringInfoz";
	private static List<string> setDeckNameStrings = new List<string>();
	#endregion
	#region SetDeckTypeString
	static readonly string SetDeckTypeStringInfozPath = "SetDeckTypeStringInfoz";
	private static List<string> setDeckTypeStrings = new List<string>();
	#endregion


	/// <summary>
	/// Loads only the UI table and leaves isLoaded untouched, so a later Load still reads every
	/// table, the UI table included.
	/// </summary>
	public static void PreLoad()
	{
		DebugEx.Log("LanguageData.PreLoad()");

		// 반드시 미리 로딩해야 하는 항목들
		PreLoadUIString();

		DebugEx.Log("Loaded successfully.");
	}

	/// <summary>
	/// Reads every table in the current Language. The flag is set before the first table loads, so
	/// repeat calls return immediately, even after a load that threw, until ChangeLanguage clears
	/// it. A table whose loader returns null keeps its earlier contents, because LoadDictionary and
	/// LoadList return early on a null table.
	/// </summary>
	public static void Load()
	{
		if (isLoaded)
		{
			return;
		}
		isLoaded = true;
		girlScriptStrings.Clear();

		// The UI table is loaded first. It replaces the preloaded copy only when the regular
		// source returns a table; otherwise the preloaded entries stay in use.
		LoadUIString();
		LoadMissionNameString();

		LoadCardNameString();
		LoadCardDescString();

		LoadRaidNameString();
		LoadGirlNameString();
		LoadEnemyNameString();

		LoadAchievementTitleString();
		LoadAchievementDescString();
		LoadPlayerTitleString();
		LoadPlayerTitleDescString();

		// The remaining tables are independent of each other, so the order of these calls does not
		// change any result.
		LoadTutorialStringInfoz();												
		LoadFavGirlJobStringInfoz();											
		LoadFavGirlCharacterStringInfoz();										
		LoadFavGirlLocationStringInfoz();										
		LoadGirlPresentStringInfoz();											
		LoadPassiveSkillDescStringInfoz();										
		LoadPassiveSkillNameStringInfoz();										
		LoadActiveSkillDescStringInfoz();										
		LoadActiveSkillNameStringInfoz();										
		LoadWingmanDescStringInfoz();											
		LoadWingmanNameStringInfoz();											
		LoadGameTipStringInfoz();
		LoadServerMsgStringInfoz();
		LoadSetDeckNameStringInfoz();											
		LoadSetDeckTypeStringInfoz();											
	}

	/// <summary>
	/// Returns the raw field and skips the Japanese initialization that the Language property
	/// performs.
	/// </summary>
	public static Language GetLanguage()
	{
		return language;
	}

	/// <summary>
	/// Japanese becomes the language whenever Language is read with IsInit still false. This method
	/// does not consult PlayerPrefs.
	/// </summary>
	static void InitLanguage()
	{
		language = Language.Japanese;

		IsInit = true;
	}

	/// <summary>
	/// Switches the active language and rebuilds every table. isLoaded is cleared first, because
	/// Load otherwise returns at once. language is assigned before Load, because LoadDictionary and
	/// LoadList pick their column through Language while loading. The choice is stored in
	/// PlayerPrefs under GameOptionKey.Language as its integer value. Fonts and labels are
	/// refreshed only after the tables hold the new text, and the common title is then reset from
	/// the fresh UI table.
	/// </summary>
	public static void ChangeLanguage(Language aLanguage)
	{
		// The spinner covers the whole reload. Hide at the end is reached only if every step
		// before it returns normally.
		LoadingSpinner.Instance.Show();

		isLoaded = false;

		language = aLanguage;
		PlayerPrefs.SetInt(GameOptionKey.Language, (int)aLanguage);

		Load();

		// 폰트파일 리로딩
		FontManager.Instance.LoadFont();
		// UI에 붙어있는 레이블 업데이트
		GlobalVariables.Instance.LabelUpdate();
		MainMenuPanelManager.Instance.CommonTitle.SetTitle(UIString(LanguageKey.Etc_Title_Label), string.Empty, false);

		LoadingSpinner.Instance.Hide();
	}

	/// <summary>
	/// Lazy accessor. The first read with IsInit false calls InitLanguage, which sets Japanese;
	/// every later read returns the stored value.
	/// </summary>
	public static Language Language
	{
		get
		{
			if (!IsInit)
			{
				InitLanguage();
			}

			return language;
		}
	}

	/// <summary>
	/// Suffix for the current language. It is read through Language, so it triggers the lazy
	/// initialization if that has not happened yet.
	/// </summary>
	public static string PostFix()
	{
		return PostFix(Language);
	}

	/// <summary>
	/// Maps a language to its two-letter suffix; for example, Korean gives "kr" and Vietnamese
	/// gives "vn". Any value outside the ten listed cases logs an error and yields an empty string.
	/// </summary>
	public static string PostFix(Language language)
	{
		string postFix = string.Empty;

		switch (language)
		{
			case Language.Korean:
				postFix = "kr";
				break;
			case Language.Japanese:
				postFix = "jp";
				break;
			case Language.English:
				postFix = "en";
				break;
			case Language.Chinese:
				postFix = "cn";
				break;
			case Language.Russian:
				postFix = "ru";
				break;
			case Language.Thai:
				postFix = "th";
				break;
			case Language.Vietnamese:
				postFix = "vn";
				break;
			case Language.Indonesia:
				postFix = "id";
				break;
			case Language.Turkey:
				postFix = "tr";
				break;
			case Language.Deutsch:
				postFix = "de";
				break;
			default:
				DebugEx.LogError("unknown Language");
				break;
		}

		return postFix;
	}
	#region UIString

	/// <summary>
	/// Reads the UI table through the resource loader and then marks it usable. If that table is
	/// null, LoadDictionary leaves uiStringDic as it was, but isPreLoaded is still set to true.
	/// </summary>
	static void PreLoadUIString()
	{
		StringInfoz infoz = GameData.LoadStringInfozFromResource(uiStringInfozPath);

		LoadDictionary(ref uiStringDic, infoz);
		isPreLoaded = true;
	}

	/// <summary>
	/// Regular load of the UI table. The null check keeps the preloaded entries whenever this
	/// source has nothing to return.
	/// </summary>
	static void LoadUIString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(uiStringInfozPath);

		if (infoz != null)
		{
			uiStringDic.Clear();
			LoadDictionary(ref uiStringDic, infoz);
		}
	}

	/// <summary>
	/// While neither PreLoad nor Load has filled the table, this returns empty text without logging
	/// anything. After that, a missing key is logged and also returns empty text; a null key makes
	/// ContainsKey throw.
	/// </summary>
	public static string UIString(string key)
	{
		if (!isPreLoaded && !isLoaded) return string.Empty;

		if (uiStringDic.ContainsKey(key))
		{
			return uiStringDic[key];
		}
		else
		{
			DebugEx.LogError("[E] can't find string : " + key);
			return string.Empty;
		}
	}

	/// <summary>
	/// Formatting variant. It skips the loaded check of the plain overload. string.Format throws
	/// FormatException if the stored text is malformed or refers to a placeholder index beyond the
	/// arguments given.
	/// </summary>
	public static string UIString(string key, params object[] param)
	{
		if (uiStringDic.ContainsKey(key))
		{
			return string.Format(uiStringDic[key], param);
		}
		else
		{
			DebugEx.LogError("[E] can't find string : " + key);
			return string.Empty;
		}
	}

	/// <summary>
	/// Walks the whole UI table, logs each key whose text resolves to empty, and returns false if
	/// there was at least one. Empty text usually comes from an empty Korean cell, used directly or
	/// as the last fallback. An empty table passes.
	/// </summary>
	public static bool CheckUIString()
	{
		bool result = true;
		foreach (string key in uiStringDic.Keys)
		{
			string ret = UIString(key);

			if (ret == string.Empty)
			{
				DebugEx.LogError(string.Format("[{0}] is null string.", key));
				result = false;
			}
		}
		return result;
	}
	#endregion
	#region MissionNameString

	static void LoadMissionNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(missionNameStringInfozPath);

		LoadDictionary(ref missionNameStringDic, infoz);
	}

	/// <summary>
	/// Key lookup in the mission table. A miss is logged and returns empty text, the same pattern
	/// every key lookup here follows.
	/// </summary>
	public static string MissionNameString(string key)
	{
		if (missionNameStringDic.ContainsKey(key))
		{
			return missionNameStringDic[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}
	#endregion
	#region CardNameString

	static void LoadCardNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(cardNameStringInfozPath);

		LoadList(ref cardNameStringList, infoz);
	}

	/// <summary>
	/// Index lookup. Valid indexes run from 0 to Count-1; with 50 rows, 49 returns the last name,
	/// while 50 or -1 logs "invalid idx" and returns empty text.
	/// </summary>
	public static string CardName(int idx)
	{
		if (idx >= 0 && idx < cardNameStringList.Count)
		{
			return cardNameStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region CardDescString

	static void LoadCardDescString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(cardDescStringInfozPath);

		LoadList(ref cardDescStringList, infoz);
	}

	/// <summary>
	/// Same bounds rule as CardName, applied to the description rows. Names and descriptions come
	/// from separate tables, so their indexes line up only if the two tables have matching row
	/// order.
	/// </summary>
	public static string CardDesc(int idx)
	{
		if (idx >= 0 && idx < cardDescStringList.Count)
		{
			return cardDescStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region GirlNameString

	static void LoadGirlNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(girlNameStringInfozPath);

		LoadList(ref girlNameStringList, infoz);
	}

	public static string GirlName(int idx)
	{
		if (idx >= 0 && idx < girlNameStringList.Count)
		{
			return girlNameStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region Achievement
	#region Title

	static void LoadAchievementTitleString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(AchievementTitleStringInfozPath);

		LoadList(ref achievementTitleStringList, infoz);
	}

	/// <summary>
	/// Achievement titles and descriptions are separate tables, each addressed by its own row
	/// number.
	/// </summary>
	public static string AchievementTitle(int idx)
	{
		if (idx >= 0 && idx < achievementTitleStringList.Count)
		{
			return achievementTitleStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region Desc

	static void LoadAchievementDescString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(AchievementDescStringInfozPath);

		LoadList(ref achievementDescStringList, infoz);
	}

	public static string AchievementDesc(int idx)
	{
		if (idx >= 0 && idx < achievementDescStringList.Count)
		{
			return achievementDescStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#endregion
	#region Title
	#region Title

	static void LoadPlayerTitleString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PlayerTitleStringInfozPath);

		LoadList(ref playerTitleStringList, infoz);
	}

	public static string PlayerTitle(int idx)
	{
		if (idx >= 0 && idx < playerTitleStringList.Count)
		{
			return playerTitleStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region Desc

	static void LoadPlayerTitleDescString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PlayerTitleDescStringInfozPath);

		LoadList(ref playerTitleDescStringList, infoz);
	}

	public static string PlayerTitleDesc(int idx)
	{
		if (idx >= 0 && idx < playerTitleDescStringList.Count)
		{
			return playerTitleDescStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#endregion
	#region RaidName

	static void LoadRaidNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(RaidNameStringInfozPath);

		LoadList(ref raidNameStringList, infoz);
	}

	/// <summary>
	/// Row lookup for raid names, using the same 0 to Count-1 bounds rule.
	/// </summary>
	public static string raidName(int idx)
	{
		if (idx >= 0 && idx < raidNameStringList.Count)
		{
			return raidNameStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region EnemyName

	static void LoadEnemyNameString()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(EnemyNameStringInfozPath);

		LoadDictionary(ref enemyNameStringDict, infoz);
	}

	public static string EnemyName(string key)
	{
		if (enemyNameStringDict.ContainsKey(key))
		{
			return enemyNameStringDict[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}
	#endregion
	#region TutorialString

	static void LoadTutorialStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(TutorialStringInfozPath);

		LoadDictionary(ref tutorialStringList, infoz);
	}

	/// <summary>
	/// Key lookup in the tutorial table. Unknown keys are logged and return empty text.
	/// </summary>
	public static string TutorialString(string key)
	{
		if (tutorialStringList.ContainsKey(key))
		{
			return tutorialStringList[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}
	#endregion
	#region FavGirlJobString

	public static void LoadFavGirlJobStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(FavGirlJobStringInfozPath);

		LoadDictionary(ref favGirlJobStringList, infoz);
	}

	public static string FavGirlJobString(string key)
	{
		if (favGirlJobStringList.ContainsKey(key))
		{
			return favGirlJobStringList[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}
	#endregion
	#region FavGirlCharacterString

	public static void LoadFavGirlCharacterStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(FavGirlCharacterStringInfozPath);

		LoadDictionary(ref favGirlCharacterStringList, infoz);
	}

	public static string FavGirlCharacterString(string key)
	{
		if (favGirlCharacterStringList.ContainsKey(key))
		{
			return favGirlCharacterStringList[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}
	#endregion
	#region FavGirlLocationString
	/// <summary>
	/// 즐겨찾기 지역 스트링 정보 불러오기
	/// 중점은 키값으로 갖는 딕셔너리와 인덱스값으로 갖는 리스트값 2개 동시에 불러오는 것(서버측 지역대응을 위해)
	/// </summary>
	public static void LoadFavGirlLocationStringInfoz()
	{
		// One table feeds both views, so list position i and the dictionary entry for row i's
		// szKey hold the same text. The exception is a "-" cell, which becomes empty only in the
		// list.
		StringInfoz infoz = GameData.LoadStringInfoz(FavGirlLocationStringInfozPath);

		LoadDictionary(ref favGirlLocationStringDict, infoz);
		LoadList(ref favGirlLocationStringList, infoz);
	}

	/// <summary>
	/// Lookup by key, backed by the dictionary built from the location table.
	/// </summary>
	public static string FavGirlLocationString(string key)
	{
		if (favGirlLocationStringDict.ContainsKey(key))
		{
			return favGirlLocationStringDict[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}

	/// <summary>
	/// Lookup by row number into the list built from the same location table.
	/// </summary>
	public static string FavGirlLocationString(int idx)
	{
		if (idx >= 0 && idx < favGirlLocationStringList.Count)
		{
			return favGirlLocationStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region ActiveSkillNameString

	static void LoadActiveSkillNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(ActiveSkillNameStringInfozPath);

		LoadList(ref activeSkillNameStringList, infoz);
	}

	/// <summary>
	/// Skill names and skill descriptions are separate tables; each is indexed by its own row
	/// order.
	/// </summary>
	public static string ActiveSkillNameString(int idx)
	{
		if (idx >= 0 && idx < activeSkillNameStringList.Count)
		{
			return activeSkillNameStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region ActiveSkillDescString

	static void LoadActiveSkillDescStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(ActiveSkillDescStringInfozPath);

		LoadList(ref activeSkillDescStringList, infoz);
	}

	public static string ActiveSkillDescString(int idx)
	{
		if (idx >= 0 && idx < activeSkillDescStringList.Count)
		{
			return activeSkillDescStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region PassiveSkillNameString

	static void LoadPassiveSkillNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PassiveSkillNameStringInfozPath);

		LoadList(ref passiveSkillNameStringList, infoz);
	}

	public static string PassiveSkillNameString(int idx)
	{
		if (idx >= 0 && idx < passiveSkillNameStringList.Count)
		{
			return passiveSkillNameStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region PassiveSkillDescString

	static void LoadPassiveSkillDescStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(PassiveSkillDescStringInfozPath);

		LoadList(ref passiveSkillDescStringList, infoz);
	}

	public static string PassiveSkillDescString(int idx)
	{
		if (idx >= 0 && idx < passiveSkillDescStringList.Count)
		{
			return passiveSkillDescStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region WingmanNameString

	static void LoadWingmanNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(WingmanNameStringInfozPath);

		LoadList(ref wingmanNameStringList, infoz);
	}

	public static string WingmanNameString(int idx)
	{
		if (idx >= 0 && idx < wingmanNameStringList.Count)
		{
			return wingmanNameStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region WingmanDescString

	static void LoadWingmanDescStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(WingmanDescStringInfozPath);

		LoadList(ref wingmanDescStringList, infoz);
	}

	public static string WingmanDescString(int idx)
	{
		if (idx >= 0 && idx < wingmanDescStringList.Count)
		{
			return wingmanDescStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region GirlPresentString

	static void LoadGirlPresentStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(GirlPresentStringInfozPath);

		LoadList(ref girlPresentStringList, infoz);
	}

	public static string GirlPresentString(int idx)
	{
		if (idx >= 0 && idx < girlPresentStringList.Count)
		{
			return girlPresentStringList[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region GirlScriptString

	/// <summary>
	/// A null table still caches an empty list. Later requests for this girl therefore never retry
	/// the load, and every index is reported as invalid. Add cannot meet a duplicate key here,
	/// because the only caller checks ContainsKey first.
	/// </summary>
	static void LoadScriptStringInfoz(int girlIdx)
	{
		StringInfoz infoz = GameData.LoadStringInfoz(string.Format(GirlScriptStringInfozPathFormat, girlIdx));

		List<string> strings = new List<string>();

		if (infoz != null)
		{
			LoadList(ref strings, infoz);
		}

		girlScriptStrings.Add(girlIdx, strings);
	}

	public static string GirlScriptString(int girlIdx, int idx)
	{
		// Script tables are loaded lazily, one per girl, on first use and kept afterwards. Load
		// clears this cache so the tables are read again in the current language.
		if (!girlScriptStrings.ContainsKey(girlIdx))
		{
			LoadScriptStringInfoz(girlIdx);
		}

		List<string> strings = girlScriptStrings[girlIdx];

		// Bounds check on the cached list. An empty list, left by a table that could not be read,
		// fails for every index.
		if (idx >= 0 && idx < strings.Count)
		{
			return strings[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx");
			return string.Empty;
		}
	}
	#endregion
	#region GamTipString

	static void LoadGameTipStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(GameTipStringInfozPath);

		LoadList(ref gameTipStrings, infoz);
	}

	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so the pick falls between 1 and
	/// Count-2. With 10 tips, rows 1 to 8 can appear, while row 0 and row 9 never do.
	/// </summary>
	public static string GetRandomGameTipstring()
	{
		int index = UnityEngine.Random.Range(1, gameTipStrings.Count - 1);

		// Covers tables too small for that range: any index at or below 0, or at or beyond Count,
		// returns empty text instead of indexing the list.
		if (index <= 0 || index >= gameTipStrings.Count)
		{
			return string.Empty;
		}

		return gameTipStrings[index];
	}
	#endregion
	#region ServerMsgString

	static void LoadServerMsgStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(ServerMsgStringInfozPathFormat);

		LoadDictionary(ref serverMsgStrings, infoz);
	}
	#endregion
	#region SetDeckNameString

	static void LoadSetDeckNameStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(SetDeckNameStringInfozPath);

		LoadList(ref setDeckNameStrings, infoz);
	}

	/// <summary>
	/// Deck names and deck types are separate tables, each indexed by its own row order.
	/// </summary>
	public static string SetDeckNameString(int idx)
	{
		if (idx >= 0 && idx < setDeckNameStrings.Count)
		{
			return setDeckNameStrings[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion
	#region SetDeckTypeString

	static void LoadSetDeckTypeStringInfoz()
	{
		StringInfoz infoz = GameData.LoadStringInfoz(SetDeckTypeStringInfozPath);

		LoadList(ref setDeckTypeStrings, infoz);
	}

	public static string SetDeckTypeString(int idx)
	{
		if (idx >= 0 && idx < setDeckTypeStrings.Count)
		{
			return setDeckTypeStrings[idx];
		}
		else
		{
			DebugEx.LogError("invalid idx : " + idx);
			return string.Empty;
		}
	}
	#endregion

	public static string GetServerMsgString(int idx)
	{
		// The key is built from the number; for example, idx 3 looks up
		// "ServerMsg_Network_Error_3". An unknown number is logged and returns empty text.
		string key = string.Format("ServerMsg_Network_Error_{0}", idx);

		if (serverMsgStrings.ContainsKey(key))
		{
			return serverMsgStrings[key];
		}
		else
		{
			DebugEx.LogError("can't find string : " + key);
			return string.Empty;
		}
	}
	
	/// <summary>
	/// DIC 만들어 주기, 현재의 언어에 따라 무슨 데이타를 넣어줘야 할 지 설정한다.
	/// </summary>
	/// <param name="dic">Dict.</param>
	/// <param name="infoz">Infoz.</param>
	static void LoadDictionary(ref Dictionary<string, string> dic, StringInfoz infoz)
	{
		// Clears dic and refills it from every row, choosing one column per row. A null dictionary
		// or table leaves dic unchanged, which is how a missing table keeps its earlier strings.
		// Dictionary.Add throws ArgumentException if two rows share a szKey; the load stops at
		// that row with the earlier rows already added.
		if (dic == null || infoz == null)
			return;

		dic.Clear();

		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			// Language is read once per row. Its first read can trigger InitLanguage.
			switch (Language)
			{
				// Korean takes its own column with no fallback, so an empty or "-" Korean cell is
				// stored as it is.
				case Language.Korean:
					dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				// Fallback chain: the language's own column, then English, then Korean, with empty
				// or "-" treated as missing. For example, a row with jp "-" and en "Attack" stores
				// "Attack"; if en is also empty, the Korean cell is stored whatever it holds. A
				// null cell passes both checks and is stored as null.
				case Language.Japanese:
						 if (infoz.dataArray[i].szString_jp != string.Empty && infoz.dataArray[i].szString_jp != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_jp);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				// English has a single fallback, straight to the Korean column.
				case Language.English:
						 if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				// Chinese and every language case after it repeat the Japanese chain, using their
				// own column first.
				case Language.Chinese:
						 if (infoz.dataArray[i].szString_cn != string.Empty && infoz.dataArray[i].szString_cn != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_cn);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				case Language.Russian:
						 if (infoz.dataArray[i].szString_ru != string.Empty && infoz.dataArray[i].szString_ru != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_ru);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				case Language.Thai:
						 if (infoz.dataArray[i].szString_th != string.Empty && infoz.dataArray[i].szString_th != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_th);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				case Language.Vietnamese:
						 if (infoz.dataArray[i].szString_vn != string.Empty && infoz.dataArray[i].szString_vn != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_vn);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				case Language.Indonesia:
						 if (infoz.dataArray[i].szString_id != string.Empty && infoz.dataArray[i].szString_id != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_id);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				case Language.Turkey:
						 if (infoz.dataArray[i].szString_tr != string.Empty && infoz.dataArray[i].szString_tr != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_tr);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				case Language.Deutsch:
						 if (infoz.dataArray[i].szString_de != string.Empty && infoz.dataArray[i].szString_de != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_de);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
				// Any other enum value logs a warning for each row and then uses English, falling
				// back to Korean.
				default:
					DebugEx.LogWarning("unknown language");
						 if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_en);
					else dic.Add(infoz.dataArray[i].szKey, infoz.dataArray[i].szString_kr);
					break;
			}
		}
	}

	/// <summary>
	/// 지정된 Language 에 맞추어 List 만들어 주기
	/// </summary>
	/// <param name="list">List.</param>
	/// <param name="infoz">Infoz.</param>
	static void LoadList(ref List<string> list, StringInfoz infoz)
	{
		// The list is rebuilt from scratch, so list index i always matches row i of
		// infoz.dataArray. Index-based lookups like CardName depend on that row order. As in
		// LoadDictionary, a null table leaves the existing list untouched.
		if (list == null || infoz == null)
			return;

		list.Clear();

		for (int i = 0; i < infoz.dataArray.Length; ++i)
		{
			// Uses the same per-language column choice as LoadDictionary, but appends the text in
			// row order without keys.
			switch (Language)
			{
				// As in LoadDictionary, Korean is taken directly, so a "-" cell here is handled by
				// the check after the switch.
				case Language.Korean:
					list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Japanese:
						 if (infoz.dataArray[i].szString_jp != string.Empty && infoz.dataArray[i].szString_jp != "-") list.Add(infoz.dataArray[i].szString_jp);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.English:
						 if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Chinese:
						 if (infoz.dataArray[i].szString_cn != string.Empty && infoz.dataArray[i].szString_cn != "-") list.Add(infoz.dataArray[i].szString_cn);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Russian:
						 if (infoz.dataArray[i].szString_ru != string.Empty && infoz.dataArray[i].szString_ru != "-") list.Add(infoz.dataArray[i].szString_ru);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Thai:
						 if (infoz.dataArray[i].szString_th != string.Empty && infoz.dataArray[i].szString_th != "-") list.Add(infoz.dataArray[i].szString_th);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Vietnamese:
						 if (infoz.dataArray[i].szString_vn != string.Empty && infoz.dataArray[i].szString_vn != "-") list.Add(infoz.dataArray[i].szString_vn);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Indonesia:
						 if (infoz.dataArray[i].szString_id != string.Empty && infoz.dataArray[i].szString_id != "-") list.Add(infoz.dataArray[i].szString_id);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Turkey:
						 if (infoz.dataArray[i].szString_tr != string.Empty && infoz.dataArray[i].szString_tr != "-") list.Add(infoz.dataArray[i].szString_tr);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				case Language.Deutsch:
						if (infoz.dataArray[i].szString_de != string.Empty && infoz.dataArray[i].szString_de != "-") list.Add(infoz.dataArray[i].szString_de);
					else if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
				// An unlisted language logs a warning for each row and takes English, or Korean
				// when English is empty or "-".
				default:
					DebugEx.LogWarning("unknown language");
						 if (infoz.dataArray[i].szString_en != string.Empty && infoz.dataArray[i].szString_en != "-") list.Add(infoz.dataArray[i].szString_en);
					else list.Add(infoz.dataArray[i].szString_kr);
					break;
			}

			// The Korean cell is taken unchecked, whether chosen directly or reached as the last
			// fallback, so a "-" placeholder can still arrive here. It is turned into empty text
			// so that index lookups do not show it. LoadDictionary has no such step, so key
			// lookups can still return "-".
			if (list[list.Count - 1] == "-")
				list[list.Count - 1] = string.Empty;
		}
	}
}
