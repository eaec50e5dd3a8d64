/*
 * ScriptableObject asset holding an array of rank rows plus sheet and worksheet names. Unity calls
 * OnEnable when the asset is created or loaded, and a null array is then replaced by an empty one
 * so readers can loop without a null check.
 */
using System;
using UnityEngine;

[Serializable]
public class RankInfoz : ScriptableObject
{
	public RankInfozData[] dataArray;

	[HideInInspector]
	[SerializeField]
	public string sheetName = string.Empty;

	[HideInInspector]
	[SerializeField]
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
			dataArray = new RankInfozData[0];
		}
	}
}
