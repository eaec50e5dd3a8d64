/*
 * ScriptableObject asset storing an array of _ServerInfo rows plus sheet and worksheet names.
 * OnEnable replaces a null array with an empty one, so a reader after that point gets length 0
 * rather than null.
 */
using System;
using UnityEngine;

[Serializable]
public class ServerInfoz : ScriptableObject
{
	public _ServerInfo[] dataArray;

	[SerializeField]
	[HideInInspector]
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
			dataArray = new _ServerInfo[0];
		}
	}
}
