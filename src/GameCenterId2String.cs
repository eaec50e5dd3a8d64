/*
 * Keeps ASCII digits and replaces every other character with its character code, padded to at
 * least three digits, plus an underscore, e.g. "a1" becomes "097_1".
 */
using System;

public class GameCenterId2String
{
    public static String GetString(string idGameCenter)
    {
        string strReturn = String.Empty;
        for (int i = 0; i < idGameCenter.Length; i++)
        {
            int charcode = Convert.ToInt32(idGameCenter[i]);

            if (charcode >= 48 && charcode <= 57) // 숫자
            {
                strReturn += idGameCenter[i];
                continue;
            }

            strReturn += charcode.ToString("000.##");
            strReturn += "_";
        }

        return strReturn;
    }
}
