//  RVR 종료
public class MSGCM_RVR_End : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_RVR_End);
    public _Data m_Data = new _Data();

    /// <summary>
    /// Pairs this request with MSGSM_RVR_End, whose _Data declares no fields.
    /// </summary>
    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RVR_End();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        /// <summary>
        /// Has the same field as MSGCM_RVR_Start's payload and is 0 unless set.
        /// </summary>
        public int nRVRNodeInfoIdx;
    }
    #endregion
}
