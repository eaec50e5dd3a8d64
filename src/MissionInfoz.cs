/*
 * Unity asset that stores MissionInfozData rows together with sheet and worksheet names; OnEnable
 * only acts when dataArray is null, replacing it with an empty array so readers always get an
 * array.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionInfoz : ScriptableObject
{
  public MissionInfozData[] dataArray;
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
      return this.sheetName;
    }
    set
    {
      this.sheetName = value;
    }
  }

  [ExposeProperty]
  public string WorksheetName
  {
    get
    {
      return this.worksheetName;
    }
    set
    {
      this.worksheetName = value;
    }
  }

  private void OnEnable()
  {
    if (this.dataArray != null)
      return;
    this.dataArray = new MissionInfozData[0];
  }
}
