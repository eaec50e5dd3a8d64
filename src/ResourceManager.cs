/*
 * Keeps one persistent ResourceManager that downloads Unity asset bundles by name, loads assets
 * out of them, and builds mission lists from ScriptableObject data loaded from Resources.
 * Downloaded bundles are kept in bundleDict under their bundle name, and loaded assets in
 * assetDict under the bundle name, a colon and the asset name. LoadAsset reads that cache first
 * and otherwise loads from the bundle without adding the result to it. Downloads and async asset
 * requests each run one at a time, guarded by downloadNow and assetRequestNow; a request made
 * while one is running returns at once without doing any work. The scene loaders queue bundle
 * downloads, asset loads and a level load as weighted LoadingEntity steps, and LoadList runs them
 * in order while driving the loading screen, then clears assetDict and unloads unused assets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ResourceManager : MonoBehaviour
{
	/// <summary>
	/// Creates a GameObject named ResourceManager with this component on first access. AddComponent
	/// runs Awake at once, so stageAssets and raidStageAssets are already loaded when the getter
	/// returns.
	/// </summary>
	public static ResourceManager Instance 
	{
		get{
			if(instance == null)
			{
				GameObject obj = new GameObject("ResourceManager");
				instance = obj.AddComponent<ResourceManager>();
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Assigned only by the Instance getter; Awake does not set it.
	/// </summary>
	private static ResourceManager instance;
	
	/// <summary>
	/// Filled in Awake from Resources. BuildStage and LoadMission index its missions list by nIdx
	/// or by mission index.
	/// </summary>
	public static MissionAssets stageAssets;
    public static RaidMissionAssets raidStageAssets;
	
	// bundle name format
	private static readonly string PlayerModelBundleNameFormat  = "PlayerModels{0:00}";
	public static int PlayerModelBundleNum = 29;
	
	private static readonly string EnemyModelBundleName  = "EnemyModels";
    private static readonly string MidBossModelBundleName = "MidBossModels";
	private static readonly string PackagePopupImageBundleName_en  = "PackagePopupImage";
	private static readonly string PackagePopupImageBundleName_ko  = "PackagePopupImage_ko";
	
	private static readonly string BossModelBundleNameFormat = "BossModels{0:00}";
	public static int BossModelBundleNum = 2;
	
	private static readonly string GirlTextureBundleNameFormat  = "GirlTextures{0:00}";
	/// <summary>
	/// Girl textures are grouped by integer division of the girl index: 0 to 19 go to
	/// GirlTextures00, 20 to 39 go to GirlTextures01, and so on.
	/// </summary>
	public static int GirlsPerBundle = 20;
	public static int GirlTextureBundleNum = 5;
	
	private static readonly string PlaneIconBundleName  = "PlaneIcons";
	
	private static readonly string InfozBundleName  = "Infoz3";
	
	private static readonly string BGMBundleName  = "BGMs";
	private static readonly string SoundBundleName  = "Sounds";

    public static readonly int BGTextureBundleNum = 4;
    private static readonly string BGTextureBundleFormat = "BG{0:00}";

	private static readonly string GirlEventBGBundleName = "GirlEventBGs";
	
	private static readonly string BossCutSceneBundleName = "BossCutScenes";
	
	private static readonly string FontsBundleName = "Fonts";
    private static readonly string MainMenuPrefabsBundleName = "MainMenuPrefabs";
    private static readonly string ActiveSkillsBundleName = "ActiveSkills";
    private static readonly string BulletModelsBundleName = "BulletModels";
    private static readonly string BulletsBundleName = "Bullets";
    private static readonly string EffectsBundleName = "Effects";
    private static readonly string EnemiesBundleName = "Enemies";
    private static readonly string EnemySkillsBundleName = "EnemySkills";

    private static readonly string CardAtlasBundleName = "CardAtlas";
	
	void Awake ()
	{
		// Keeps the manager, its caches and its running coroutines alive across
		// Application.LoadLevelAsync. LoadList relies on this, because it keeps running after the
		// Game or MainMenu level replaces the scene.
		DontDestroyOnLoad(this);

		// The as casts leave these fields null if the Resources asset is missing or is of another
		// type.
		stageAssets = Resources.Load("MissionAssets") as MissionAssets;
        raidStageAssets = Resources.Load("RaidMissionAssets") as RaidMissionAssets;
	}
	
	public IEnumerator DownloadPlayerModelBundle(int idx)
	{
		// Runs DownloadBundle inline with MoveNext rather than StartCoroutine. The caller's
		// coroutine therefore receives each progress value and finishes only when the download
		// does, or at once if the bundle is cached or another download is running.
		IEnumerator downloadBundle = DownloadBundle( string.Format(PlayerModelBundleNameFormat, idx) );
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
    public void LoadPlayerModel(int index, voidDelArgAsset del_success, voidDelNoArg del_fail)
	{
        // Returns immediately; the result reaches the caller only through del_success or del_fail
        // once the async load ends.
        StartCoroutine(LoadPlayerModelEnumerator(index, del_success, del_fail));
	}
	
	public UnityEngine.Object LoadPlayerModelDirect(int index)
	{
        // ModelBundles.GetBundleIdx picks the PlayerModels bundle for a model index, and the asset
        // inside that bundle is named by the plain decimal index.
        int bundleIdx = ModelBundles.GetBundleIdx(index);
        
		string bundleName = string.Format(PlayerModelBundleNameFormat, bundleIdx);
		string assetName = index.ToString();

		string assetKey = bundleName + ":" + assetName;
		// Returns the asset if an async load already cached it. Otherwise it falls back to a
		// synchronous Load from the bundle, which returns null when the bundle is not downloaded
		// and does not store the result in assetDict.
		if(assetDict.ContainsKey(assetKey))
		{
			return assetDict[assetKey];
		}
		else
		{
			return LoadAsset(bundleName, assetName, typeof(UnityEngine.Object));
		}
	}
	
	private IEnumerator LoadPlayerModelEnumerator(int index, voidDelArgAsset del_success, voidDelNoArg del_fail)
	{
        int bundleIdx = ModelBundles.GetBundleIdx(index);
        
		string bundleName = string.Format(PlayerModelBundleNameFormat, bundleIdx);
		string assetName = index.ToString();
		
		// Waits for the async load. If another asset request is already running,
		// LoadAssetFromBundle returns at once, and the check below reports failure unless the
		// asset was cached earlier.
		yield return StartCoroutine(LoadAssetFromBundle(bundleName, assetName, typeof(UnityEngine.Object)));
		
		string assetKey = bundleName + ":" + assetName;
		// Success is judged only by assetDict, which LoadAssetFromBundle fills when the load
		// produces a non-null asset.
		if(assetDict.ContainsKey(assetKey))
		{
			del_success(assetDict[assetKey]);
		}
		else
		{
			del_fail();
		}
	}
	
	public IEnumerator DownloadEnemyModelBundle()
	{
		IEnumerator downloadBundle = DownloadBundle( EnemyModelBundleName);
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}

    public IEnumerator DownloadMidBossModelBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(MidBossModelBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadPackagePopupImage()
    {
		// Both downloads run inline in this coroutine, so the English bundle finishes before the
		// Korean one starts.
		IEnumerator downloadBundle_en = DownloadBundle(PackagePopupImageBundleName_en);
		while(downloadBundle_en.MoveNext())
			yield return downloadBundle_en.Current;
		IEnumerator downloadBundle_ko = DownloadBundle(PackagePopupImageBundleName_ko);
		while(downloadBundle_ko.MoveNext())
			yield return downloadBundle_ko.Current;
    }
	
	public IEnumerator DownloadBossModelBundle(int idx)
	{
		IEnumerator downloadBundle = DownloadBundle( string.Format(BossModelBundleNameFormat, idx) );
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public UnityEngine.Object LoadEnemyModel(string bundleName, string assetName)
	{
        // Callers supply the bundle and asset names themselves, and the result is not cached.
        return LoadAsset(bundleName, assetName, typeof(UnityEngine.Object));
	}
	
	public IEnumerator DownloadGirlTextureBundle(int idx)
	{
		IEnumerator downloadBundle = DownloadBundle( string.Format(GirlTextureBundleNameFormat, idx) );
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public Texture LoadIllustIdx(int idx)
	{
		// For idx 45, the {0:000} and {1:00} formats give the asset name 045_01, and 45 / 20 = 2
		// selects bundle GirlTextures02.
		string girl_texture = string.Format("{0:000}_{1:00}", idx, 01);

		int bundleIndex = idx / GirlsPerBundle;
		
		string bundleName = string.Format(GirlTextureBundleNameFormat, bundleIndex);
		string assetName = girl_texture;
		
		return LoadAsset(bundleName, assetName, typeof(Texture)) as Texture;
	}
	
	public Texture LoadIllust(string name)
	{
		// Only the part before the first underscore decides the bundle: 045_02 parses to 45 and is
		// looked up in GirlTextures02. A name whose leading part is not an integer is logged and
		// gives null.
		string[] splited = name.Split('_');
		int idx = -1;
		if(!int.TryParse(splited[0], out idx))
		{
            DebugEx.LogError("illust name error");
            return null;
		}
		
		int bundleIndex = idx / GirlsPerBundle;
		
		string bundleName = string.Format(GirlTextureBundleNameFormat, bundleIndex);
		string assetName = name;
		
		return LoadAsset(bundleName, assetName, typeof(Texture)) as Texture;
	}


	public Texture LoadGirlTexture(int infoIdx)
	{
		PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(infoIdx);
		if(data == null)
			return null;

		// Returns null when no card has this index; otherwise the card's szGirlTexture name
		// selects both bundle and asset.
		return LoadIllust(data.szGirlTexture);
	}
	
	public Texture LoadGirlTexture(string girlTexture)
	{
		if(girlTexture == null || girlTexture == string.Empty)
			return null;
		
        return LoadIllust(girlTexture);
	}
	
	public Texture LoadFavGirlTexture(int idx, int grade)
	{
		// Maps grade to the highest texture level: grade 0 gives 0, grades 1 and 2 give 1, and
		// grade 3 or more gives 2 after the cap.
		int lv = (grade+1) / 2;
		if(lv > 2) lv = 2;
		
		Texture tex;
		// Steps down one level at a time until a texture loads. For idx 7 and grade 3 it tries
		// 007_02, then 007_01, then 007_00, and returns null only if all three are missing.
		do
		{
			string girl_texture = string.Format("{0:000}_{1:00}", idx, lv);
			tex = LoadIllust(girl_texture);
			lv--;
		} while(lv >= 0 && tex == null);
		
		return tex;
	}
	
	public IEnumerator DownloadPlaneIconBundle()
	{
		IEnumerator downloadBundle = DownloadBundle( PlaneIconBundleName );
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public Texture LoadPlaneIcon(int infoIdx)
	{
		string bundleName = PlaneIconBundleName;
		// Plane icons are named by the decimal info index, so 12 loads asset 12 from the
		// PlaneIcons bundle.
		string assetName = infoIdx.ToString();
		return LoadAsset(bundleName, assetName, typeof(Texture)) as Texture;
	}
	
	public IEnumerator DownloadInfozBundle()
	{
		IEnumerator downloadBundle = DownloadBundle( InfozBundleName);
		while(downloadBundle.MoveNext())
			yield return (float)downloadBundle.Current;
	}
	
	public IEnumerator DownloadSoundBundle()
	{
		IEnumerator downloadBundle = DownloadBundle( SoundBundleName);
		while(downloadBundle.MoveNext())
			yield return (float)downloadBundle.Current;
	}
	
	public IEnumerator DownloadBGMBundle()
	{
		IEnumerator downloadBundle = DownloadBundle( BGMBundleName);
		while(downloadBundle.MoveNext())
			yield return (float)downloadBundle.Current;
	}

	public AudioClip LoadSounds(string clipName)
	{
		string bundleName = SoundBundleName;
		string assetName = clipName;

		// A null result, from a missing bundle or a missing clip, is logged and still returned to
		// the caller.
		AudioClip audio = LoadAsset(bundleName, assetName, typeof(AudioClip)) as AudioClip;

		if(audio == null)
		{
			DebugEx.LogError("Load Sound Error : " + clipName);
		}
		return audio;	
	}

	public AudioClip LoadBGM(string clipName)
	{
		string bundleName = BGMBundleName;
		string assetName = clipName;
		
		AudioClip audio = LoadAsset(bundleName, assetName, typeof(AudioClip)) as AudioClip;

		if(audio == null)
		{
			DebugEx.LogError("Load Sound Error : " + clipName);
		}
		return audio;		
	}

	public IEnumerator LoadAllBGMs()
	{
		// The indexer is used here, so the BGM bundle must already be in bundleDict;
		// DownloadBGMBundle puts it there.
		AssetBundle bundle = bundleDict[BGMBundleName];
		if(bundle == null)
		{
			DebugEx.LogError("[ResourceManager.LoadAllBGMs] null BGM bundle error");
			yield break;
		}
		
		// Caches every object in the bundle under BGMBundleName:objectName, so later LoadBGM calls
		// hit assetDict until ClearAssetDict runs. Dictionary.Add requires that none of these keys
		// is already present.
		UnityEngine.Object[] objs = bundle.LoadAll();
		for(int i=0; i<objs.Length ; i++)
		{
			string key = string.Format("{0}:{1}", BGMBundleName, objs[i].name);
			assetDict.Add(key, objs[i]);
		}

		yield return null;
	}
	
	public void DownloadVoice( string voiceName )
	{
		string bundleName = voiceName;
		// Started as its own coroutine, with no wait and no callback. The bundle is named by
		// voiceName itself, and nothing happens if it is cached or another download is running.
		StartCoroutine(DownloadBundle (bundleName));
	}
	

	public AudioClip LoadVoice( string name, string postfix )
	{
		string bundleName = name;
		// Voice clips are named by the bundle name plus a postfix, so name abc with postfix _1
		// loads asset abc_1 from bundle abc.
		string assetName = name + postfix;
		
		return LoadAsset(bundleName, assetName, typeof(AudioClip)) as AudioClip;
	}
	
	public IEnumerator DownloadBGTextureBundle(int idx)
	{
		// Two-digit padding applies here as well, so idx 2 downloads bundle BG02.
		IEnumerator downloadBundle = DownloadBundle( string.Format(BGTextureBundleFormat, idx) );
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public Texture LoadBGTexture(string bundleName, string assetName)
	{
        // Background bundles hold a BackgroundAsset rather than a bare texture. Only the first
        // entry's texture is returned, and an empty list gives null.
        BackgroundAsset bgAsset = LoadAsset(bundleName, assetName, typeof(BackgroundAsset)) as BackgroundAsset;
        if (bgAsset.listBackgroundData.Count > 0)
            return bgAsset.listBackgroundData[0].texture;
        else
            return null;
	}
	
	public IEnumerator DownloadGirlEventBGBundle()
	{
		IEnumerator downloadBundle = DownloadBundle( GirlEventBGBundleName );
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public Texture LoadGirlEventBG(int locationIdx)
	{
        string bundleName = GirlEventBGBundleName;
        // Location indices are padded to two digits, so 3 loads asset 03 from GirlEventBGs.
        string assetName = string.Format("{0:00}", locationIdx);
        return LoadAsset(bundleName, assetName, typeof(Texture)) as Texture;
	}
	
	/// <summary>
	/// BuildStage and BuildRaidStage both clear and refill this list on every call, so a caller
	/// holding an earlier result sees its contents replaced.
	/// </summary>
	public List<MissionData> tmpStage = new List<MissionData>();

    public List<MissionData> BuildRaidStage(List<RaidInfozData> stageInfoz)
    {
        if (stageInfoz == null)
        {
            return null;
        }

        // Skips null entries and entries whose nIdx is past the end of raidStageAssets.missions,
        // so the result can be shorter than stageInfoz.
        tmpStage.Clear();
        for (int i = 0; i < stageInfoz.Count; i++)
        {
            if (stageInfoz[i] == null) continue;

            if (stageInfoz[i].nIdx >= raidStageAssets.missions.Count) continue;

            tmpStage.Add(raidStageAssets.missions[stageInfoz[i].nIdx]);
        }

        return tmpStage;
    }

    public void LoadRaid(int stageIdx, voidDelListMissionData del_success, voidDelNoArg del_fail)
    {
        List<RaidInfozData> stageInfoz = GameData.raids.GetStage(stageIdx);
        List<MissionData> stageData = BuildRaidStage(stageInfoz);

        // Either callback may be null and is then skipped; an empty built list counts as failure.
        if (stageData.Count > 0)
        {
			if(del_success != null)
            del_success(stageData);
        }
        else
        {
			if(del_fail != null)
            del_fail();
        }
    }

    public List<MissionData> LoadRaidDirect(int stageIdx)
    {
        List<RaidInfozData> stageInfoz = GameData.raids.GetStage(stageIdx);
        return BuildRaidStage(stageInfoz);
    }
	
	public List<MissionData> BuildStage(List<MissionInfozData> stageInfoz)
	{
        if (stageInfoz == null)
        {
            return null;
        }

		// With 40 missions and entries whose nIdx are 3, 41 and 7, the list becomes missions[3]
		// and missions[7]. Null entries are skipped the same way.
		tmpStage.Clear();
		for(int i=0; i<stageInfoz.Count ; i++)
		{
			if(stageInfoz[i] == null) continue;

            if (stageInfoz[i].nIdx >= stageAssets.missions.Count) continue;

			tmpStage.Add(stageAssets.missions[stageInfoz[i].nIdx]);
		}

		return tmpStage;
	}


	public List<MissionData> LoadTutorialDirect(int stageIdx)
	{
		List<MissionInfozData> stageInfoz = GameData.missions.GetTutorialStage(stageIdx);
		return BuildStage(stageInfoz);
	}

    public void LoadSpecialMission(int stageIdx, voidDelListMissionData del_success, voidDelNoArg del_fail)
    {
        List<MissionInfozData> stageInfoz = GameData.missions.GetSpecialStage(stageIdx);
        List<MissionData> stageData = BuildStage(stageInfoz);

        // Same rule as LoadRaid: a non-empty list goes to del_success and an empty one to
        // del_fail.
        if (stageData.Count > 0)
        {
            if(del_success != null)
            del_success(stageData);
        }
        else
        {
            if(del_fail != null)
            del_fail();
        }
    }
    public List<MissionData> LoadArbeitMissionDirect(int stageIdx)
    {
        List<MissionInfozData> stageInfoz = GameData.missions.GetArbeitStage(stageIdx);
        return BuildStage(stageInfoz);
    }
    public List<MissionData> LoadSpecialMissionDirect(int stageIdx)
    {
        List<MissionInfozData> stageInfoz = GameData.missions.GetSpecialStage(stageIdx);
        return BuildStage(stageInfoz);
    }
	
	// 일반 stage의 hard mode 스테이지 설정
	public List<MissionData> LoadHardMissionDirect(int stageIdx)
	{
		List<MissionInfozData> stageInfoz = GameData.missions.GetHardStage(stageIdx);
		return BuildStage(stageInfoz);
	}
	
	public void LoadStage(int stageIdx, voidDelListMissionData del_success, voidDelNoArg del_fail)
	{
		List<MissionInfozData> stageInfoz = GameData.missions.GetStoryStage(stageIdx);
		List<MissionData> stageData = BuildStage(stageInfoz);
		
		// Same success rule as the raid and special loaders, applied to the story stage.
		if(stageData.Count > 0)
		{
			if(del_success != null)
			del_success(stageData);
		}
		else
		{
			if(del_fail != null)
			del_fail();
		}
	}
	
	public List<MissionData> LoadStageDirect(int stageIdx)
	{
        DebugEx.Log("LoadStageDirect(" + stageIdx + ")");
		List<MissionInfozData> stageInfoz = GameData.missions.GetStoryStage(stageIdx);
		return BuildStage(stageInfoz);
	}
	
	
	public List<MissionData> LoadChallengeDirect(int stageIdx)
	{
		List<MissionInfozData> stageInfoz = GameData.missions.GetChallengeStage(stageIdx);
		return BuildStage(stageInfoz);
	}

	/// <summary>
	/// One instance is reused: every LoadPVPDirect call clears and refills it, so any earlier
	/// reference sees the new missions.
	/// </summary>
	public PVPMissionAsset pvpMissionAsset = ScriptableObject.CreateInstance<PVPMissionAsset>();

	public PVPMissionAsset LoadPVPDirect(int pvpIdx)
	{
		if(pvpMissionAsset == null)
			return null;

		pvpMissionAsset.missions.Clear();

		// Builds six groups of three story stages. Random.Range(0, 3) with ints gives 0 to 2, so
		// group i uses stages 3*i+1 to 3*i+3, covering stages 1 to 18 overall; for example, i = 2
		// with a roll of 1 picks stage 8.
		for(int i=0; i<6 ; i++)
		{
			while (true)
			{
				int randomSub = UnityEngine.Random.Range(0, 3);
				if (randomSub < 3)
				{
					List<MissionData> mission = LoadStageDirect(3 * i + randomSub + 1);

					// A missing or empty stage adds nothing for its group, so the result can hold
					// fewer than six patterns.
					if (mission != null && mission.Count > 0)
					{
						while (true)
						{
							// Adds one random mission's pattern per group. Both background fields
							// are set from the first mission of the stage, so the last group that
							// adds a pattern decides them.
							int randomIndex = UnityEngine.Random.Range(0, mission.Count);
							if (randomIndex < mission.Count)
							{
								pvpMissionAsset.missions.Add(mission[randomIndex].pattern);
								pvpMissionAsset.BackgroundBundleName = mission[0].BackgroundAssetName;
								pvpMissionAsset.BackgroundAssetName = mission[0].BackgroundAssetName;
								break;
							}
						}
					}
					break;
				}
			}

		}

		return pvpMissionAsset;
	}

    public void LoadForTutorial(MissionData stage, int missionId)
    {
        // Queued in order: the background bundle download, its BackgroundAsset, then a model asset
        // and a voice bundle for each card, and finally the Game level. The weights 1, 5, 1, 1 and
        // 10 set each step's share of the progress bar.
        List<LoadingEntity> assetList = new List<LoadingEntity>();
        assetList.Add(LoadingEntity.BundleLoadingEntity(stage.BackgroundAssetName, 1f));
        assetList.Add(LoadingEntity.AssetLoadingEntity(stage.BackgroundAssetName, stage.BackgroundAssetName, 5f, typeof(BackgroundAsset)));
        if (GlobalVariables.Instance.CardIdxz != null )
        {            
            foreach (int idx in GlobalVariables.Instance.CardIdxz)
            {
                // Negative card indices mark empty slots and are skipped.
                if (idx < 0) continue;

                PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(idx);
                // The model bundle comes from the card's plane index, while the asset inside it is
                // named by the card index. No download step is queued for that bundle, so the
                // model is cached only if the bundle is already in bundleDict.
                int planeBundleIdx = ModelBundles.GetBundleIdx(card.nPlaneIdx);
                string modelBundleName = string.Format(ResourceManager.PlayerModelBundleNameFormat, planeBundleIdx);
                assetList.Add(LoadingEntity.AssetLoadingEntity(modelBundleName, idx.ToString(), 1f, typeof(UnityEngine.Object)));

                // Each card's girl adds a download of the bundle named by her voice file name, the
                // same bundle LoadVoice reads from.
                GirlInfozData girl = GameData.girls.GetGirl(card.nGirlIdx);
                string bundleName = girl.szVoiceFileName;
                assetList.Add(LoadingEntity.BundleLoadingEntity(bundleName, 1f));
            }
        }
        assetList.Add(LoadingEntity.LevelLoadingEntity("Game", 10f));


        StartCoroutine(LoadList(assetList));        
    }

	public void LoadForPVP(PVPMissionAsset pvp)
	{
		List<LoadingEntity> assetList = new List<LoadingEntity>();
		
		// Uses the bundle and asset names that LoadPVPDirect stored, and weights the background
		// asset at 1 rather than 5.
		assetList.Add(LoadingEntity.BundleLoadingEntity(pvp.BackgroundBundleName, 1f));
		
		assetList.Add(LoadingEntity.AssetLoadingEntity(pvp.BackgroundBundleName, pvp.BackgroundAssetName, 1f, typeof(BackgroundAsset)));
		
		if (GlobalVariables.Instance.CardIdxz != null )
		{
			foreach (int idx in GlobalVariables.Instance.CardIdxz)
			{
				if (idx < 0) continue;
				
				PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(idx);
				int planeBundleIdx = ModelBundles.GetBundleIdx(card.nPlaneIdx);
				string modelBundleName = string.Format(ResourceManager.PlayerModelBundleNameFormat, planeBundleIdx);
				assetList.Add(LoadingEntity.AssetLoadingEntity(modelBundleName, idx.ToString(), 1f, typeof(UnityEngine.Object)));
				
				GirlInfozData girl = GameData.girls.GetGirl(card.nGirlIdx);
				string bundleName = girl.szVoiceFileName;
				assetList.Add(LoadingEntity.BundleLoadingEntity(bundleName, 1f));
			}
		}
		assetList.Add(LoadingEntity.LevelLoadingEntity("Game", 10f));
		
		StartCoroutine(LoadList(assetList));        
	}
	
	public void LoadMission(int missionIdx)
	{
		List<LoadingEntity> assetList = new List<LoadingEntity>();
		
		// missionIdx indexes stageAssets.missions directly; the background asset is stored in a
		// bundle of the same name.
		assetList.Add(LoadingEntity.BundleLoadingEntity(stageAssets.missions[missionIdx].BackgroundAssetName, 1f));
		
		assetList.Add(LoadingEntity.AssetLoadingEntity(stageAssets.missions[missionIdx].BackgroundAssetName, stageAssets.missions[missionIdx].BackgroundAssetName, 5f, typeof(BackgroundAsset)));
		
		if (GlobalVariables.Instance.CardIdxz != null )
		{
			foreach (int idx in GlobalVariables.Instance.CardIdxz)
			{
				if (idx < 0) continue;
				
				PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(idx);
				int planeBundleIdx = ModelBundles.GetBundleIdx(card.nPlaneIdx);
				string modelBundleName = string.Format(ResourceManager.PlayerModelBundleNameFormat, planeBundleIdx);
				assetList.Add(LoadingEntity.AssetLoadingEntity(modelBundleName, idx.ToString(), 1f, typeof(UnityEngine.Object)));
				
				GirlInfozData girl = GameData.girls.GetGirl(card.nGirlIdx);
				string bundleName = girl.szVoiceFileName;
				assetList.Add(LoadingEntity.BundleLoadingEntity(bundleName, 1f));
			}
		}
		assetList.Add(LoadingEntity.LevelLoadingEntity("Game", 10f));
		
		StartCoroutine(LoadList(assetList));        
	}

    public void LoadRaidMission(int missionIdx)
    {
        List<LoadingEntity> assetList = new List<LoadingEntity>();

        // Same sequence as LoadMission, but the mission comes from raidStageAssets.
        assetList.Add(LoadingEntity.BundleLoadingEntity(raidStageAssets.missions[missionIdx].BackgroundAssetName, 1f));

        assetList.Add(LoadingEntity.AssetLoadingEntity(raidStageAssets.missions[missionIdx].BackgroundAssetName, raidStageAssets.missions[missionIdx].BackgroundAssetName, 5f, typeof(BackgroundAsset)));
		
		if (GlobalVariables.Instance.CardIdxz != null )
		{
			foreach (int idx in GlobalVariables.Instance.CardIdxz)
			{
				if (idx < 0) continue;
				
				PlayingCardInfozData card = GameData.playingCards.GetPlayingCard(idx);
				int planeBundleIdx = ModelBundles.GetBundleIdx(card.nPlaneIdx);
				string modelBundleName = string.Format(ResourceManager.PlayerModelBundleNameFormat, planeBundleIdx);
				assetList.Add(LoadingEntity.AssetLoadingEntity(modelBundleName, idx.ToString(), 1f, typeof(UnityEngine.Object)));
				
				GirlInfozData girl = GameData.girls.GetGirl(card.nGirlIdx);
				string bundleName = girl.szVoiceFileName;
				assetList.Add(LoadingEntity.BundleLoadingEntity(bundleName, 1f));
			}
		}
		assetList.Add(LoadingEntity.LevelLoadingEntity("Game", 10f));
		
		StartCoroutine(LoadList(assetList));  
    }

    public void ReLoadStage()
    {
		List<LoadingEntity> assetList = new List<LoadingEntity>();
		
		// Only the Game level is queued; bundles already in bundleDict remain available to it.
		assetList.Add(LoadingEntity.LevelLoadingEntity("Game", 10f));
		
		StartCoroutine(LoadList(assetList));
    }

    public void LoadMainMenuScene()
    {
        List<LoadingEntity> assetList = new List<LoadingEntity>();

        // With a single entry of weight 1, the bar follows the level's load progress straight to
        // full.
        assetList.Add(LoadingEntity.LevelLoadingEntity("MainMenu", 1f));

        StartCoroutine(LoadList(assetList));
    }
	
	public void LoadForStageWithoutAssetBundle(int stageId, int missionId)
	{
	}

    public IEnumerator LoadList(List<LoadingEntity> loadingList)
    {
        float totalWeight = 0f;
        float currentWeight = 0f;

        // Drops entries whose bundle or asset is already present before the weights are summed, so
        // the bar covers only the remaining work.
        loadingList.RemoveAll(e => alreadyLoaded(e));

        // Example: weights 1, 5 and 10 give a total of 16. After the first step the bar reads
        // 1/16, and halfway through the second it reads (1 + 0.5 * 5) / 16, about 0.22.
        loadingList.ForEach(e => totalWeight += e.weight);

        LoadingScreen.Instance.Show();

        for (int i = 0; i < loadingList.Count; i++)
        {
            LoadingEntity entity = loadingList[i];

            if (entity.loadingType == LoadingType.BundleDownload)
            {
                // DownloadBundle returns at once when another download is running, so any running
                // download is first waited out and this entry's own bundle is then started.
                while (downloadNow)
                    yield return null;
                StartCoroutine(DownloadBundle(entity.bundleName));
                while (downloadNow)
                {
                    LoadingScreen.Instance.UpdateProgress((currentWeight + progressBundle * entity.weight) / totalWeight);
                    yield return null;
                }

                currentWeight += entity.weight;
                LoadingScreen.Instance.UpdateProgress(currentWeight / totalWeight);

                yield return null;
            }
            else if (entity.loadingType == LoadingType.AssetFromBundle)
            {
                // LoadAssetFromBundle likewise returns at once if another request is running, so
                // that request is first waited out; if the bundle is not in bundleDict the entry
                // is counted as done with no asset cached.
                while (assetRequestNow)
                    yield return null;
                StartCoroutine(LoadAssetFromBundle(entity.bundleName, entity.name, entity.assetType));
                while (assetRequestNow)
                {
                    LoadingScreen.Instance.UpdateProgress((currentWeight + progressAsset * entity.weight) / totalWeight);
                    yield return null;
                }

                currentWeight += entity.weight;
                LoadingScreen.Instance.UpdateProgress(currentWeight / totalWeight);

                yield return null;
            }
            else if (entity.loadingType == LoadingType.LoadLevel)
            {
                // Application.LoadLevelAsync replaces the scene while this coroutine keeps
                // running, because the manager survives scene loads through DontDestroyOnLoad.
                AsyncOperation loadLevel = Application.LoadLevelAsync(entity.name);
                while (!loadLevel.isDone)
                {
                    LoadingScreen.Instance.UpdateProgress((currentWeight + loadLevel.progress * entity.weight) / totalWeight);
                    yield return null;
                }

                currentWeight += entity.weight;
                LoadingScreen.Instance.UpdateProgress(currentWeight / totalWeight);

                yield return null;
            }
        }

        // A short pause after the last step, before caches are dropped and the loading screen
        // hides.
        yield return new WaitForSeconds(0.5f);

        //清除引用 让gc自动回收内存
        ClearAssetDict();
        // Objects no longer referenced once assetDict is cleared can be unloaded here; the bundles
        // in bundleDict are kept.
        Resources.UnloadUnusedAssets();
        UIDrawCall.ReleaseInactive();

        LoadingScreen.Instance.Hide();

    }

	/// <summary>
	/// Decides which LoadList entries to skip. A download counts as done when its key is in
	/// bundleDict, an asset load when bundle:asset is in assetDict, and a level load is never
	/// skipped.
	/// </summary>
	private bool alreadyLoaded(LoadingEntity entity)
	{
		if(entity.loadingType == LoadingType.BundleDownload)
		{
			if(bundleDict.ContainsKey(entity.name))
				return true;
			else
				return false;
		}
		else if(entity.loadingType == LoadingType.AssetFromBundle)
		{
			string assetKey = entity.bundleName + ":" + entity.name;
			if(assetDict.ContainsKey(assetKey))
				return true;
			else
				return false;
		}
		else
			return false;
	}

	/// <summary>
	/// Reports the current download's progress to LoadList. It returns 1 when no download is
	/// running, 0 while waiting for Caching.ready before wwwNow is assigned, and otherwise the WWW
	/// progress.
	/// </summary>
	private float progressBundle
	{
		get{
			if(!downloadNow)
				return 1f;

			if(wwwNow == null)
				return 0f;

			return wwwNow.progress;
		}
	}
	

	private IEnumerator DownloadBundle(string name)
    {
        // Returns without doing any work when the bundle is already held or another download is
        // running. Callers get no error in either case and learn the outcome only from bundleDict.
        if (bundleDict.ContainsKey(name))
        {
            yield break;
        }
        if(downloadNow)
        {
            yield break;
        }

        // Set before any yield, so a second call in the same frame already sees a download
        // running.
        downloadNow = true;

        // The same AssetBundleVersions number builds the URL and keys the cache, so a changed
        // version downloads again and an unchanged one is read from the cache.
        string fullPath = AssetBundleLoadHelper.GetFullPath2(name, AssetBundleVersions.GetVersion(name));

		DebugEx.LogF("3----- {0}", fullPath);

		// LoadFromCacheOrDownload is started only once Unity's cache system reports ready.
		while (!Caching.ready)
        {
            yield return 0f;
        }

        DebugEx.Log("*\n*\nDownloading asset bundle. " + fullPath + "\n*\n*\n");

        WWW www = WWW.LoadFromCacheOrDownload(fullPath, AssetBundleVersions.GetVersion(name));
        DebugEx.Log("*\n*\n-Downloaded asset bundle. " + fullPath + "\n*\n*\n");

        wwwNow = www;
        while (!www.isDone)
        {
            yield return www.progress;
        }
		
		// WWW 다운로드 결과 성공한 경우 ResourceManager 에서 관리하는 bundleDict 에 추가해준다
        if (!string.IsNullOrEmpty(www.error) || www.assetBundle == null)
        {
			DebugEx.LogError("www " + name + " failed. Path : " + fullPath + "\nerror : " + www.error);
        }
        else
        {
            bundleDict.Add(name, www.assetBundle);
        }

        // Both fields are reset after success and after failure, which lets the next download
        // start.
        downloadNow = false;
        wwwNow = null;
    }

	/// <summary>
	/// Mirrors progressBundle for asset requests: 1 when idle, 0 before requestNow is set,
	/// otherwise the request's progress.
	/// </summary>
	private float progressAsset
	{
		get{
			if(!assetRequestNow)
				return 1f;

			if(requestNow == null)
				return 0f;

			return requestNow.progress;	
		}
	}


    public IEnumerator LoadNow(string bundleName, string assetName, Type type, voidDelArgAsset del_success, voidDelNoArg del_fail)
    {
        string assetKey = bundleName + ":" + assetName;

        // Downloads the bundle only if it is missing, then loads the asset asynchronously. Both
        // helpers return at once when another download or request is running, so a busy manager
        // leads to del_fail unless the asset was already cached.
        if (!assetDict.ContainsKey(assetKey))
        {
            if (!bundleDict.ContainsKey(bundleName))
            {
                yield return StartCoroutine(DownloadBundle(bundleName));
            }

            yield return StartCoroutine(LoadAssetFromBundle(bundleName, assetName, type));
        }

        if (assetDict.ContainsKey(assetKey))
        {
            del_success(assetDict[assetKey]);
        }
        else
        {
            del_fail();
        }

        yield return null;
    }
	
	// 다운로드 절차 없이 assetDict 에 있는 asset을 바로 반환한다.
	public UnityEngine.Object LoadDirect(string bundleName, string assetName)
	{
		// Cache-only lookup: returns null, without touching the bundle, if the asset was never
		// loaded into assetDict or ClearAssetDict has since run.
		string assetKey = bundleName + ":" + assetName;
		if(assetDict.ContainsKey(assetKey))
		{
			return assetDict[assetKey];
		}
		else
		{
			return null;
		}
	}
	
	// 다운로드한 AssetBundle 에 있는 asset을 비동기적으로 Load 하는 루틴
	// 적재가 끝나면 assetDict 에 등록해 놓는다
	public IEnumerator LoadAssetFromBundle(string bundleName, string assetName, Type type)
	{
		// Returns without caching anything when the asset is already cached or another request is
		// running.
		string assetKey = bundleName + ":" + assetName;
		if(assetDict.ContainsKey(assetKey))
		{
			yield break;
		}
		
		if(assetRequestNow)
		{
			yield break;
		}
		
		if(!bundleDict.ContainsKey(bundleName))
		{
            DebugEx.LogError("LoadAssetAsync Failed. Not Loaded Bundle :  " + bundleName + " asset : " + assetName +" type : " + type.ToString());
			
			yield break;
		}
		
		// The flag is raised only after every early exit, so only a request that actually started
		// reaches the reset at the end.
		assetRequestNow = true;
		AssetBundle bundle = bundleDict[bundleName];
        DebugEx.Log("[LoadAssetFromBundle] Start. Bundle :  " + bundleName + " asset : " + assetName + " type : " + type.ToString());
		AssetBundleRequest request = bundle.LoadAsync(assetName, type);
		requestNow = request;
		// Yielding the AssetBundleRequest makes Unity resume this coroutine once the load
		// completes.
		yield return requestNow;
		
		// Only a non-null asset is cached, so a missing name or a wrong type leaves assetDict
		// unchanged.
		if(request.asset != null)
		{
			DebugEx.Log("LoadAssetAsync Success. Bundle :  " + bundleName + " asset : " + assetName +" type : " + type.ToString());
			assetDict.Add(assetKey, request.asset);
		}
		else
		{
			DebugEx.Log("LoadAssetAsync Failed. Bundle :  " + bundleName + " asset : " + assetName +" type : " + type.ToString());			
		}
		requestNow = null;
		assetRequestNow = false;
	}

    public static string GetBranchedAssetName(string assetName)
    {
        // When branch data is loaded, the asset name is mapped through it; otherwise the name is
        // used unchanged.
        if (GameData.infozBranchs != null)
        {
            return GameData.infozBranchs.GetBranchedAssetName(assetName);
        }
        else
            return assetName;

    }

    public static UnityEngine.Object LoadInfozAsset(string bundleName, string assetName)
    {
        // The branched name is used both for the cache key and for the bundle load.
        string originalAssetName = GetBranchedAssetName(assetName);

        string assetKey = bundleName + ":" + originalAssetName;

        // Goes through Instance, which creates the manager if none exists yet; a cached object is
        // returned as it is.
        if (Instance.assetDict.ContainsKey(assetKey))
        {
            DebugEx.LogError("<color=#ff0000>Cannot find infoz asset :  " + assetKey + "</color>");
            return Instance.assetDict[assetKey];
        }

        if (!Instance.bundleDict.ContainsKey(bundleName))
        {
            DebugEx.LogError("<color=#ff0000>LoadInfozAsset Failed. Not Loaded Bundle :  " + assetKey + "</color>");


            return null;
        }
        AssetBundle bundle = Instance.bundleDict[bundleName];
        // Loads synchronously and does not add the result to assetDict, so each call reads the
        // bundle again.
        UnityEngine.Object obj = bundle.Load(originalAssetName, typeof(UnityEngine.Object));

        if (obj == null)
        {
            DebugEx.LogError("<color=#ff0000><B>Fail to load asset : " + assetKey + "</color>");
        }
        else
        {
            DebugEx.Log("<color=#ffffff>LoadInfozAsset Success : " + assetKey + "</color>");
        }
        return obj;
    }
    
    public UnityEngine.Object LoadAsset(string bundleName, string assetName, Type type)
	{
		string assetKey = bundleName + ":" + assetName;
		// Reuses assets cached by LoadAssetFromBundle or LoadAllBGMs. Otherwise it loads
		// synchronously from the downloaded bundle without caching, and returns null when the
		// bundle is missing.
		if(assetDict.ContainsKey(assetKey))
		{
			return assetDict[assetKey];
		}

		if(!bundleDict.ContainsKey(bundleName))
		{
            DebugEx.LogError("LoadAssetDirect Failed. Not Loaded Bundle :  " + bundleName + " asset : " + assetName +" type : " + type.ToString());


			return null;
		}
		AssetBundle bundle = bundleDict[bundleName];
		return bundle.Load(assetName, type);

		
	}
	
	public IEnumerator DownloadBossCutSceneBundle()
	{
		IEnumerator downloadBundle = DownloadBundle(BossCutSceneBundleName);
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public IEnumerator DownloadFontsBundle()
	{
		IEnumerator downloadBundle = DownloadBundle(FontsBundleName);
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}

    public IEnumerator DownloadMainMenuPrefabsBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(MainMenuPrefabsBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadActiveSkillsBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(ActiveSkillsBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadBulletModelsBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(BulletModelsBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadBulletsBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(BulletsBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadEffectsBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(EffectsBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadEnemiesBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(EnemiesBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public IEnumerator DownloadEnemySkillsBundle()
    {
        IEnumerator downloadBundle = DownloadBundle(EnemySkillsBundleName);
        while (downloadBundle.MoveNext())
            yield return downloadBundle.Current;
    }

    public Texture PackagePopupTexture(int idx)
    {
		string bundleName = "";
		Language lang = LanguageData.GetLanguage();
		// Korean selects the _ko bundle; every other language uses the English one.
		switch (lang)
		{
		case Language.Korean:
		bundleName = PackagePopupImageBundleName_ko;
		break;
		default:
		bundleName = PackagePopupImageBundleName_en;
		break;
		}
		
		// The index is not padded, so 3 gives ms_popup_bg3.
		string textureName = string.Format("ms_popup_bg{0}", idx);
		
		return LoadAsset(bundleName, textureName, typeof(Texture)) as Texture;
    }
	
	public Texture PackagePopupTexture(string textureName)
	{
		string bundleName = "";
		
		Language lang = LanguageData.GetLanguage();
		switch (lang)
		{
		case Language.Korean:
			bundleName = PackagePopupImageBundleName_ko;
			break;
		default:
			bundleName = PackagePopupImageBundleName_en;
			break;
		}
		
		
		
		return LoadAsset(bundleName, textureName, typeof(Texture)) as Texture;
	}
	
	public Texture BossPlaneTexture(int idx)
	{
		string bundleName = BossCutSceneBundleName;
		// The boss index is first mapped through GameData.bossCutScene, so a mapped value of 5
		// gives Boss05_Plane.
		string texName = string.Format("Boss{0:00}_Plane", GameData.bossCutScene.GetPlaneTextureIdx(idx));
		return LoadAsset(bundleName, texName, typeof(Texture)) as Texture;
	}
	
	public Texture BossGirlTexture(int idx)
	{
        
		string bundleName = BossCutSceneBundleName;
		// Same mapping as BossPlaneTexture, through the girl texture index, giving names like
		// Boss05_Girl.
		string texName = string.Format("Boss{0:00}_Girl", GameData.bossCutScene.GetGirlTextureIdx(idx));
		return LoadAsset(bundleName, texName, typeof(Texture)) as Texture;
	}
	
    public Texture LoadingTexture(int idx)
    {
		// Read from Resources rather than from a bundle: idx 3 loads Textures/Loading/loading_03.
		Texture tex = Resources.Load(String.Format("Textures/Loading/loading_{0:00}", idx)) as Texture;
		return tex;
    }
	
	public IEnumerator DownloadAtlas()
	{
		IEnumerator downloadBundle = DownloadBundle(CardAtlasBundleName);
		while(downloadBundle.MoveNext())
			yield return downloadBundle.Current;
	}
	
	public UIAtlas LoadAtlas(string atlasName)
	{
		// Atlases come from the CardAtlas bundle, which DownloadAtlas must have put into
		// bundleDict.
		return LoadAsset(CardAtlasBundleName, atlasName, typeof(UIAtlas)) as UIAtlas;
	}

    public void ClearAssetDict()
    {
        // Drops only the cached assets; downloaded bundles in bundleDict stay loaded.
        assetDict.Clear();
    }

    /// <summary>
    /// Bundles are added only by DownloadBundle and are never removed in this class. assetDict keys
    /// have the form bundleName:assetName and are added only by LoadAssetFromBundle and
    /// LoadAllBGMs.
    /// </summary>
    private Dictionary<string, AssetBundle> bundleDict = new Dictionary<string, AssetBundle>();
    private Dictionary<string, UnityEngine.Object> assetDict = new Dictionary<string, UnityEngine.Object>();

    /// <summary>
    /// Callback shapes for the async loaders: one takes a single asset, one a built mission list,
    /// and one reports failure.
    /// </summary>
    public delegate void voidDelArgAsset(UnityEngine.Object asset);
    public delegate void voidDelListMissionData(List<MissionData> asset);
    public delegate void voidDelNoArg();

    /// <summary>
    /// wwwNow and downloadNow together allow one bundle download at a time.
    /// </summary>
    private WWW wwwNow = null;
	private bool downloadNow = false;

	/// <summary>
	/// requestNow and assetRequestNow allow one async asset load at a time and feed progressAsset.
	/// </summary>
	private AssetBundleRequest requestNow = null;
	private bool assetRequestNow = false;

}
