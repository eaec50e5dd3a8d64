/*
 * Unity asset that stores LevelInfozData rows with their sheet and worksheet names; OnEnable turns
 * a null dataArray into an empty array and leaves any existing array, even an empty one, as it is.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelInfoz : ScriptableObject
{
  public LevelInfozData[] dataArray;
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
    this.dataArray = new LevelInfozData[0];
  }
}
