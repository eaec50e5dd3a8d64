/*
 * Static helpers that convert fleet codes into sprite or language key names and back. GetInsignia
 * and GetCountry each come as an int-to-string and string-to-int pair that invert each other for
 * valid inputs, while GetGradeMedal maps a member type in one direction only.
 */
using System;

public class FleetData
{
    #region method
    /// <summary>
    /// Splits the index into tens and units; for example 23 gives nHigh 2 and nLow 3, each
    /// formatted with at least two digits, as "Fleet_Mark_02_03_Spr".
    /// </summary>
    public static string GetInsignia(int nIdx)
    {
        int nHigh = nIdx / 10;
        int nLow  = nIdx % 10;

        return String.Format("Fleet_Mark_{0:00}_{1:00}_Spr", nHigh, nLow);
    }

    /// <summary>
    /// Reads the third and fourth '_'-separated parts as tens and units, so "Fleet_Mark_02_03_Spr"
    /// gives 2*10+3 = 23. A name with fewer than four parts makes arStr[2] or arStr[3] throw
    /// IndexOutOfRangeException.
    /// </summary>
    public static int GetInsignia(string szSpriteName)
    {
        string[] arStr      = szSpriteName.Split('_');
        int      nMarkIndex = -1;
        int      nMarkType  = -1;

        // int.TryParse sets its out value to 0 when parsing fails, replacing the -1, so a
        // non-numeric part counts as 0. The method returns -1 only when a part parses to a
        // negative number.
        int.TryParse(arStr[2], out nMarkIndex);
        int.TryParse(arStr[3], out nMarkType);

        if( nMarkIndex >= 0 && nMarkType >= 0 )
            return nMarkIndex * 10 + nMarkType;

        return -1;
    }

    /// <summary>
    /// Only the four listed member types have medals; any other value returns string.Empty.
    /// </summary>
    public static string GetGradeMedal(Fleet_MemberType type)
    {
        switch (type)
        {
        case Fleet_MemberType.Fleet_MemberType_Newbie   :  return "Fleet_Medal_00_Spr";
        case Fleet_MemberType.Fleet_MemberType_Member   :  return "Fleet_Medal_01_Spr";
        case Fleet_MemberType.Fleet_MemberType_SubMaster:  return "Fleet_Medal_02_Spr";
        case Fleet_MemberType.Fleet_MemberType_Master   :  return "Fleet_Medal_03_Spr";
        default:
            break;
        }
        return string.Empty;
    }

    /// <summary>
    /// Codes 0 to 8 map to language keys; any other index, negatives included, returns
    /// "Language_Default".
    /// </summary>
    public static string GetCountry(int nIdx)
    {
        switch (nIdx)
        {
        case 0: return "Language_EN";
        case 1: return "Language_KR";
        case 2: return "Language_JP";
        case 3: return "Language_CN";
        case 4: return "Language_RU";
        case 5: return "Language_TH";
        case 6: return "Language_VN";
        case 7: return "Language_IN";
        case 8: return "Language_DE";
        default:
            break;
        }
        return "Language_Default";
    }

    /// <summary>
    /// Reverses GetCountry(int). "Language_Default", null and any unknown name return -1, so
    /// GetCountry(GetCountry(9)) is -1, not 9.
    /// </summary>
    public static int GetCountry(string szSpriteName)
    {
        switch (szSpriteName)
        {
        case "Language_EN": return 0;
        case "Language_KR": return 1;
        case "Language_JP": return 2;
        case "Language_CN": return 3;
        case "Language_RU": return 4;
        case "Language_TH": return 5;
        case "Language_VN": return 6;
        case "Language_IN": return 7;
        case "Language_DE": return 8;
        default:
            break;
        }
        return -1;
    }        
    #endregion
}
