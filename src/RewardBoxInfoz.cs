/*
 * ScriptableObject asset holding reward box rows and the names of its sheet and worksheet,
 * reachable through the public fields or the matching properties. OnEnable swaps a null row array
 * for an empty one.
 */
using System;
using UnityEngine;

[Serializable]
public class RewardBoxInfoz : ScriptableObject
{
	public RewardBoxInfozData[] dataArray;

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
			dataArray = new RewardBoxInfozData[0];
		}
	}
}
