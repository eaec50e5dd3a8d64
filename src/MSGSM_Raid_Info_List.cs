/*
 * Reply to MSGCM_Raid_Info_List holding raid schedule entries as _RaidInfo values in a
 * string-keyed dictionary that starts empty.
 */
using System.Collections.Generic;

public class MSGSM_Raid_Info_List : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Raid_Info_List);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
		//	Key = nRaidInfoIdx
        public Dictionary<string, _RaidInfo> RaidInfo = new Dictionary<string, _RaidInfo>();
    }
    #endregion
}
