/*
 * Server message carrying RVR state: one _RVRMgr and a string-keyed dictionary of _RVRInfo, both
 * created empty along with the message.
 */
using System.Collections.Generic;

public class MSGSM_RVR_Info : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_RVR_Info);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
        public _RVRMgr RVRMgr = new _RVRMgr();
        public Dictionary<string, _RVRInfo> gInfo_RVRInfo = new Dictionary<string, _RVRInfo>();
    }
    #endregion
}
