// The game's mission asset lists (Resources "MissionAssets" / "RaidMissionAssets"): one
// MissionData per MissionInfoz/RaidInfoz row, indexed by the row's nIdx.
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MissionData
{
	public string BackgroundAssetName;
	public WavePatternAsset pattern;
	public int BossIdx = -1;
	public int BossFormationNum;
	public Elemental Elemental = Elemental.None;
}

public class MissionAssets : ScriptableObject
{
	public List<MissionData> missions = new List<MissionData>();
}

public class RaidMissionAssets : ScriptableObject
{
	public List<MissionData> missions = new List<MissionData>();
}

//! 한 미션의 적 편대 웨이브 프리팹
public class WavePatternAsset : ScriptableObject
{
	public GameObject formationWave;
}

//! PVP 미션: 여러 미션의 패턴을 이어 붙인 것
public class PVPMissionAsset : ScriptableObject
{
	public static float hpRatioMul = 1f;
	public static float hpRatioAdd = 0f;
	public static float scoreRatioMul = 1f;
	public static float scoreRatioAdd = 0f;

	public List<WavePatternAsset> missions = new List<WavePatternAsset>();
	public string BackgroundBundleName { get; set; }
	public string BackgroundAssetName { get; set; }
}
