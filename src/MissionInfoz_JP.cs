/*
 * Unity asset laid out like MissionInfoz: it holds MissionInfozData rows rather than a separate
 * row type, plus sheet and worksheet names, and on enable swaps a null dataArray for an empty one.
 */
using System;
using UnityEngine;

[Serializable]
public class MissionInfoz_JP : ScriptableObject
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
