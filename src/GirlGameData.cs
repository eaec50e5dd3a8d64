using UnityEngine;

/// <summary>
/// 소녀 게임 데이터
/// </summary>
public class GirlGameData
{
    private GirlInfoz infoz;

    /// <summary>
    /// 생성자
    /// </summary>
    /// <param name="infoz">소녀 정보</param>
    public GirlGameData(GirlInfoz infoz)
    {
        this.infoz = infoz;
    }

    /// <summary>
    /// 총 소녀 갯수를 구한다.
    /// </summary>
    public int Size { get { return infoz.dataArray.Length; } }

    /// <summary>
    /// 특정 소녀 정보를 가져온다.
    /// </summary>
    /// <param name="idx">Index</param>
    /// <returns>소녀 아이템 정보</returns>
    public GirlInfozData GetGirl(int idx)
    {
        // Out-of-range indexes return null instead of throwing.
        if (idx < 0 || idx >= Size)
        {
            return null;
        }

        return infoz.dataArray[idx];
    }
    
    /// <summary>
    /// A missing girl gives an empty string, so callers cannot tell a missing girl from one with no
    /// voice file.
    /// </summary>
    public string voiceFileName(int idx)
    {
        GirlInfozData data = GetGirl(idx);
        if (data == null)
        {
            return string.Empty;
        }
        
        return data.szVoiceFileName;
    }    
}
