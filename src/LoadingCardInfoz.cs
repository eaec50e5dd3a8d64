/*
 * Unity asset holding LoadingCardInfozData rows and the names of their sheet and worksheet; when
 * enabled it swaps a null dataArray for an empty array so loops over it need no null check.
 */
using System;
using UnityEngine;

[Serializable]
public class LoadingCardInfoz : ScriptableObject
{
  public LoadingCardInfozData[] dataArray;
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
    this.dataArray = new LoadingCardInfozData[0];
  }
}
