/*
 * Unity asset that holds an array of KeepAliveRewardInfozData rows plus the sheet and worksheet
 * names, and on enable replaces a null dataArray with an empty one so readers can loop over it
 * without a null check.
 */
using System;
using UnityEngine;

[Serializable]
public class KeepAliveRewardInfoz : ScriptableObject
{
  public KeepAliveRewardInfozData[] dataArray;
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
    this.dataArray = new KeepAliveRewardInfozData[0];
  }
}
