/*
 * Keeps challenge-mission records from a server message in one process-wide instance, keyed by
 * szKey, and finds the mission whose date range covers today. The instance is created on first
 * access, and UpdateInfo must have run before lookups can find anything.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ChallengeInfoData
{
    Dictionary<string, _ChallengeInfo> infoz;

    public ChallengeInfoData()
    {
        infoz = new Dictionary<string, _ChallengeInfo>();
    }

    static ChallengeInfoData instance = null;
    public static ChallengeInfoData Instance {
        get {
            if (instance == null) {
                instance = new ChallengeInfoData();
            }
            return instance;
        }
    }

    /// <summary>
    /// An entry whose key is already present is replaced, so calling twice with the same table
    /// keeps one entry per key.
    /// </summary>
    public void UpdateInfo(MSGSM_ChallengeMission_Info pp)
    {
        foreach (_ChallengeInfo info in pp.m_Data.gInfo_ChallengeMissionInfo.Values)
        {
            infoz[info.szKey] = info;
        }
    }

    public _ChallengeInfo GetInfo(string key) {
        if (infoz.ContainsKey(key)) { return infoz[key]; }
        return null;
    }

    public _ChallengeInfo TodayInfo() {
        // Local time is shifted by the server offset, so "today" follows server time.
        var date = DateTime.Now + NetworkManager.ServerTimeOffset;
        int year   = date.Year; 
        int month  = date.Month; 
        int day    = date.Day;
        foreach (_ChallengeInfo info in infoz.Values) {
            DateTime start = new DateTime(info.nStartYear, info.nStartMonth, info.nStartDay);
            DateTime end   = new DateTime(info.nEndYear, info.nEndMonth, info.nEndDay);
            // Only dates are compared, with both ends inclusive, so a mission ending on the 5th
            // matches all of that day. If ranges overlap, the first match in dictionary
            // enumeration order is returned.
            DateTime today = new DateTime(year, month, day);
            if (start <= today && today <= end) {
                return info;
            }
        }
        return null;
    }
}
