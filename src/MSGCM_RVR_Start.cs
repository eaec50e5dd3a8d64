//  RVR 시작
public class MSGCM_RVR_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_RVR_Start);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        // Pairs this request with MSGSM_RVR_Start, whose _Data is also empty.
        return new MSGSM_RVR_Start();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        /// <summary>
        /// MSGCM_RVR_End sends the same field; it stays 0 when left unset.
        /// </summary>
        public int nRVRNodeInfoIdx;
    }
    #endregion
}
