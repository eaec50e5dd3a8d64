/*
 * ScriptableObject asset that stores reward rows, with sheet and worksheet names hidden from the
 * default Inspector. OnEnable, run when the asset loads or is created, turns a null row array into
 * an empty array.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardInfoz : ScriptableObject
{
	public RewardInfozData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string sheetName = string.Empty;

	[SerializeField]
	[HideInInspector]
	public string worksheetName = string.Empty;

	[ExposeProperty]
	public string SheetName
	{
		get
		{
			return sheetName;
		}
		set
		{
			sheetName = value;
		}
	}

	[ExposeProperty]
	public string WorksheetName
	{
		get
		{
			return worksheetName;
		}
		set
		{
			worksheetName = value;
		}
	}

	private void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new RewardInfozData[0];
		}
	}
}
