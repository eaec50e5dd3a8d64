/*
 * Builds the list of popups to show at one screen position on the current date.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class PopupGameData
{
    private PopupInfoz infoz;

    // define
    #region define
    public enum PopupPos
    {
        Main,
        Shop,
        Quest,
        Raid,
        Hard,
        Date,
        Community,
    }

    #endregion

    /// <summary>
    /// BuildPopupData refills this list; read it only after calling that method for the wanted
    /// position.
    /// </summary>
    public List<PopupInfozData> popupInfozDataList = new List<PopupInfozData>();

    // constructor
    #region constructor
    public PopupGameData(PopupInfoz aInfoz)
    {
        infoz = aInfoz;
    }
    #endregion

    // public
    #region public
    public void BuildPopupData(PopupGameData.PopupPos popupPos)
    {
        // The current time is read once, so every row is compared against the same instant.
        DateTime nowDateTime = LAUtils.CurrentDateTime;

        popupInfozDataList.Clear();

        for (int i = 0; i < infoz.dataArray.Length; i++)
        {
            if (infoz.dataArray[i].nPos == (int)popupPos)
            {
                // The window runs inclusively from 00:00:00 on the start day to 23:59:59 on the
                // end day, so a row from day 3 to day 5 of a month shows on all three days; an
                // impossible day or month makes the DateTime constructor throw.
                DateTime startDateTime = new DateTime(infoz.dataArray[i].nStart_Year, infoz.dataArray[i].nStart_Month, infoz.dataArray[i].nStart_Day, 0, 0, 0);
                DateTime endDateTime = new DateTime(infoz.dataArray[i].nEnd_Year, infoz.dataArray[i].nEnd_Month, infoz.dataArray[i].nEnd_Day, 23, 59, 59);

                if (nowDateTime >= startDateTime && nowDateTime <= endDateTime)
                {
                    popupInfozDataList.Add(infoz.dataArray[i]);
                }
            }
        }
    }
	#endregion
}
