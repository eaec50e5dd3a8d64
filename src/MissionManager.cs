/*
 * Sets up a mission scene from GlobalVariables: Init branches on MissionType to load the mission
 * list or the PVP asset, choose the 1-based currentIndex and start the BGM. It then loads the
 * background, starts PatternManager with the chosen pattern and despawns all enemies. Update tells
 * Player once that the mission has ended, when the patterns are finished and the enemy and item
 * pools are empty. In PVP, PVPNextMission cycles through the asset's missions and raises the HP
 * and score ratios each time. LoadMission reruns Init for a given index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MissionManager : MonoBehaviour {
	public List<MissionData> stage;
	public PVPMissionAsset pvpAsset;
	public BackgroundAsset background;

	public int currentIndex = 0;
	/// <summary>
	/// Makes sure EndMission is called only once per Init; Init resets it to false.
	/// </summary>
	bool isEnd = false;
	/// <summary>
	/// Set only by LoadMission, so that its index wins over the one each mission-type branch
	/// writes; Init clears it after one use.
	/// </summary>
	int? requestedIndex = null;

	public AudioClipName MissionBGM;
	public AudioClipName RaidBGM;
	public AudioClipName RVRBGM;

	BackgroundManager backgroundManager;

	public static MissionManager Instance{ get; private set; }

	public MissionData CurrentMission
	{
		get
		{
			// currentIndex is 1-based, so index 1 reads stage[0]; a value of 0 throws.
			return stage[currentIndex - 1];
		}
	}

	public int PVPIndex
	{
		get;
		set;
	}

	public float PVPHpRatio
	{
		get;
		set;
	}

	public float PVPScoreRatio
	{
		get;
		set;
	}

	void Awake()
	{
		Instance = this;
	}

	void OnDestroy()
	{
		Instance = null;
	}

	void Start()
	{
		Init();
	}

	void Init()
	{
		if(GlobalVariables.Instance.MissionType == MissionType.Story)
		{
			currentIndex = GlobalVariables.Instance.MissionId;

			List<MissionData> temp = ResourceManager.Instance.LoadStageDirect(GlobalVariables.Instance.StageId);
			// A loaded list replaces the inspector list only when it is not null; otherwise the
			// serialized stage stays in use.
			if (temp != null)
			{
				stage = temp;
			}
			AudioManager.Instance.playBGM(MissionBGM);
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.Raid)
		{
			RaidInfozData raidInfo = GameData.raids.GetRaid(GlobalVariables.Instance.RaidInfoIdx);
			currentIndex = raidInfo.nMissionNum;

			List<MissionData> temp = ResourceManager.Instance.LoadRaidDirect(raidInfo.nStageNum);
			if (temp != null)
			{
				stage = temp;
			}
			AudioManager.Instance.playBGM(RaidBGM);
			// A new RaidManager object is created on every raid Init and gets the same raid info
			// used for the stage lookup.
			GameObject go = new GameObject("RaidManager", typeof(RaidManager));
			go.GetComponent<RaidManager>().Init(raidInfo);
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.RVR)
		{
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.SpecialMission || GlobalVariables.Instance.MissionType == MissionType.HardMission || GlobalVariables.Instance.MissionType == MissionType.Arbeit)
		{
			MissionInfozData missionInfo = GameData.missions.GetMission(GlobalVariables.Instance.SpecialMissionIdx);
			currentIndex = missionInfo.nMissionNum;

			List<MissionData> temp;
			if(GlobalVariables.Instance.MissionType == MissionType.HardMission)
				temp = ResourceManager.Instance.LoadHardMissionDirect(missionInfo.nStageNum);
			else if(GlobalVariables.Instance.MissionType == MissionType.Arbeit)
				temp = ResourceManager.Instance.LoadArbeitMissionDirect(missionInfo.nStageNum);
			else
				temp = ResourceManager.Instance.LoadSpecialMissionDirect(missionInfo.nStageNum);
			if (temp != null)
			{
				stage = temp;
			}
			AudioManager.Instance.playBGM(MissionBGM);
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.Challenge)
		{
			List<MissionData> temp = ResourceManager.Instance.LoadChallengeDirect(GlobalVariables.Instance.ChallengeStageIdx);
			if (temp != null)
			{
				stage = temp;
			}
			currentIndex = GlobalVariables.Instance.ChallengeMissionIdx;
			AudioManager.Instance.playBGM(MissionBGM);
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.PVP)
		{
			PVPMissionAsset asset = ResourceManager.Instance.LoadPVPDirect(GlobalVariables.Instance.PVPStageId);
			if (asset != null)
			{
				pvpAsset = asset;
			}
			// PVP starts at the first mission with both ratios at 1; currentIndex is not used on
			// this path.
			PVPIndex = 0;
			PVPHpRatio = 1f;
			PVPScoreRatio = 1f;
			AudioManager.Instance.playBGM(MissionBGM);
		}
		else if(GlobalVariables.Instance.MissionType == MissionType.Tutorial)
		{
			currentIndex = 1;

			List<MissionData> temp = ResourceManager.Instance.LoadTutorialDirect(1);
			if (temp != null)
			{
				stage = temp;
			}
			AudioManager.Instance.playBGM(MissionBGM);
		}
		else
		{
			DebugEx.LogError("unknown mission type");
		}
		if (requestedIndex.HasValue)
		{
			// This runs after the type branches, which have already written currentIndex, so a
			// LoadMission index is kept.
			currentIndex = requestedIndex.Value;
			requestedIndex = null;
		}
		if(GlobalVariables.Instance.MissionType == MissionType.PVP)
		{
			BackgroundAsset temp = ResourceManager.Instance.LoadAsset(pvpAsset.BackgroundBundleName, pvpAsset.BackgroundAssetName, typeof(BackgroundAsset)) as BackgroundAsset;
			if (temp != null)
			{
				background = temp;
			}
			PatternManager.Instance.Init(pvpAsset.missions[PVPIndex]);
			AudioManager.Instance.playBGM(MissionBGM);
		}
		else
		{
			// The background name serves as both the bundle name and the asset name.
			BackgroundAsset temp = ResourceManager.Instance.LoadAsset(stage[currentIndex - 1].BackgroundAssetName, stage[currentIndex - 1].BackgroundAssetName, typeof(BackgroundAsset)) as BackgroundAsset;
			if (temp != null)
			{
				background = temp;
			}
			PatternManager.Instance.Init(stage[currentIndex - 1].pattern);
		}
		backgroundManager = GameObject.FindObjectOfType<BackgroundManager>();
		backgroundManager.Init(background);

		// Clears enemies left from an earlier Init, so the pool count in Update starts from this
		// mission.
		PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].DespawnAll();
		isEnd = false;
	}

	void Update()
	{
		// All four checks must hold in the same frame, so items still in the pool hold back the
		// end of the mission.
		if (!isEnd && PatternManager.Instance.IsEnd && PoolManager.Pools[ReadOnlyValues.ENEMY_POOL_NAME].Count == 0 && PoolManager.Pools[ReadOnlyValues.ITEM_POOL_NAME].Count == 0)
		{
			Player.Instance.EndMission();
			isEnd = true;
		}
	}

	public void PVPNextMission()
	{
		PVPIndex++;
		if(PVPIndex >= pvpAsset.missions.Count)
			PVPIndex = 0;
		// Both ratios compound: starting at 1, one call gives mul + add, and the next gives (mul +
		// add) * mul + add.
		PVPHpRatio = PVPHpRatio * PVPMissionAsset.hpRatioMul + PVPMissionAsset.hpRatioAdd;
		PVPScoreRatio = PVPScoreRatio * PVPMissionAsset.scoreRatioMul + PVPMissionAsset.scoreRatioAdd;

		PatternManager.Instance.Reset(pvpAsset.missions[PVPIndex]);
		AudioManager.Instance.playBGM(MissionBGM);
		backgroundManager.mSpeed = 2f;
		DebugEx.Log("<color=#ffff00>---------------- PVP Next Mission ----------------</color>");
	}

	public void LoadMission(int index)
	{
		currentIndex = index;
		// Both fields are set because Init's branches overwrite currentIndex before requestedIndex
		// is applied.
		requestedIndex = index;

		Init();
	}
}
