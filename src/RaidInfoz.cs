/*
 * ScriptableObject asset holding an array of RaidInfozData rows, plus sheet and worksheet name
 * strings that each sit behind a pass-through property.
 */
using UnityEngine;
using System;

[System.Serializable]
public class RaidInfoz : ScriptableObject
{
	[ExposePropertyAttribute]
	public string SheetName {
		get { return sheetName; }
		set { sheetName = value; }
	}
	
	[ExposePropertyAttribute]
	public string WorksheetName {
		get { return worksheetName; }
		set { worksheetName = value; }
	}
	
	public RaidInfozData[] dataArray;
	
	[HideInInspector]
	[SerializeField]
	public string sheetName = string.Empty;
	
	[HideInInspector]
	[SerializeField]
	public string worksheetName = string.Empty;
	
    void OnEnable()
    {
        // dataArray has no initializer, so a new instance starts with null; this turns it into a
        // zero-length array.
        if (this.dataArray == null)
        {
            this.dataArray = new RaidInfozData[0];
        }
    }
}
