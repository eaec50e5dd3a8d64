/*
 * Maps one-store in-app purchase product codes to the game's IAP indices and back. It scans the
 * infoz rows linearly, and the first matching row wins. Lookups by product code find the row's
 * nIdx and pass it to GameData.iaps for the value, item type, name or full data, so both tables
 * must agree on nIdx. A miss returns string.Empty, -1 or null.
 */
using UnityEngine;

public class IAPOneStoreGameData
{
	private IAPOneStoreInfoz infoz;
	
	// constructor
	#region constructor
	public IAPOneStoreGameData(IAPOneStoreInfoz infoz)
	{
		this.infoz = infoz;
	}
	#endregion
	
	// public
	#region public
	public string GetProductCode(int idx)
	{
		// idx is compared with each row's nIdx field, not used as an array position; the first
		// match gives its szIAPCode.
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].nIdx == idx)
			{
				return infoz.dataArray[i].szIAPCode;
			}
		}
		return string.Empty;
	}
	
	public int GetIndexFromProductCode(string productCode)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].szIAPCode == productCode)
			{
				return infoz.dataArray[i].nIdx;
			}
		}
		return -1;
	}
	
	public int GetValueFromProductCode(string productCode)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].szIAPCode == productCode)
			{
				return GameData.iaps.GetValue(infoz.dataArray[i].nIdx);
			}
		}
		return -1;
	}
	
	public int GetItemTypeFromProductCode(string productCode)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].szIAPCode == productCode)
			{
				return GameData.iaps.GetItemType(infoz.dataArray[i].nIdx);
			}
		}
		return -1;
	}
	
	public string GetItemNameFromProductCode(string productCode)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].szIAPCode == productCode)
			{
				return GameData.iaps.GetItemName(infoz.dataArray[i].nIdx);
			}
		}
		return string.Empty;
	}
	
	public IAPInfozData GetIAPInfozDataFromProductCode(string productCode)
	{
		for (int i = 0; i < infoz.dataArray.Length; i++)
		{
			if (infoz.dataArray[i].szIAPCode == productCode)
			{
				return GameData.iaps.GetIAPInfozData(infoz.dataArray[i].nIdx);
			}
		}
		return null;
	}
	#endregion
}
