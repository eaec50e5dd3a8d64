/*
 * Keeps a filtered view of the gem-box table. The constructor keeps only rows whose nUsed is 2 or
 * 99, in their original order, and GetGhemInfo reads that filtered array by position.
 */
using UnityEngine;
using System;

/// <summary>
/// 젬상자 게임 데이터
/// </summary>
public class GhemGameData
{
    /// <summary>
    /// A fresh instance is created here, so the constructor fills its own dataArray and leaves the
    /// passed-in asset's array untouched.
    /// </summary>
    private GhemInfoz infoz = ScriptableObject.CreateInstance<GhemInfoz>();

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="aInfoz">크리처 인포</param>
    public GhemGameData(GhemInfoz aInfoz)
    {
        // The first pass only counts, so the array can be sized exactly; for example, nUsed values
        // 2, 0, 99 give nNum 2.
        int nNum = 0;
        for (int i = 0; i < aInfoz.dataArray.Length; i++)
        {
            if (aInfoz.dataArray[i].nUsed == 2 ||
                aInfoz.dataArray[i].nUsed == 99)
            {
                nNum++;
            }
        }

        infoz.dataArray = new GhemInfozData[nNum];

        // nNum is reset and reused as the write position; with 2, 0, 99 the result holds source
        // rows 0 and 2 at positions 0 and 1.
        nNum = 0;
        for (int i = 0; i < aInfoz.dataArray.Length; i++)
        {
            if (aInfoz.dataArray[i].nUsed == 2 ||
                aInfoz.dataArray[i].nUsed == 99)
            {
                infoz.dataArray[nNum++] = aInfoz.dataArray[i];
            }
        }
    }

    /// <summary>
    /// GhemSize
    /// </summary>
    public int Size { get { return infoz.dataArray.Length; } }

    /// <summary>
    /// 특정 젬상자 정보를 가져온다.
    /// </summary>
    /// <param name="idx">Index</param>
    /// <returns>젬상자 정보</returns>
    public GhemInfozData GetGhemInfo(int idx)
    {
        if (idx < 0 || idx >= Size)
        {
            return null;
        }

        return infoz.dataArray[idx];
    }
}
