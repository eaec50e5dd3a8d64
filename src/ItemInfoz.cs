using System;
using UnityEngine;

/// <summary>
/// Holds the rows of ItemInfozData in one asset. The sheet and worksheet names record where the
/// rows were read from.
/// </summary>
[Serializable]
public class ItemInfoz : ScriptableObject
{
  public ItemInfozData[] dataArray;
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

  /// <summary>
  /// Unity calls this when the asset loads. A missing array becomes empty rather than null, so
  /// loops over dataArray run zero times instead of throwing.
  /// </summary>
  private void OnEnable()
  {
    if (this.dataArray != null)
      return;
    this.dataArray = new ItemInfozData[0];
  }
}
