/*
 * Swaps an asset name for a branch-specific one from the InfozBranch table, falling back to the
 * name passed in.
 */
using UnityEngine;

public class InfozBranchGameData
{
    private InfozBranch infoz;

    // constructor
    #region constructor
    public InfozBranchGameData(InfozBranch aInfoz)
    {
        infoz = aInfoz;
    }
    #endregion

    // public
    #region public
    public string GetBranchedAssetName(string assetName)
    {
        // With no table or rows loaded, every name passes through unchanged.
        if (infoz == null || infoz.dataArray == null)
            return assetName;

        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            // Key and input are both trimmed before comparing, and the first match returns its
            // szJP_Google value trimmed; with no match the untrimmed input comes back.
            if (infoz.dataArray[i].szKey.Trim() == assetName.Trim())
            {
                string branchedAssetName = infoz.dataArray[i].szJP_Google.Trim();


                DebugEx.Log("<color=#ffbb00>★★★ Infoz Branches: " + branchedAssetName + "</color>");


                return branchedAssetName;
            }
        }

        return assetName;
    }
    #endregion
}
