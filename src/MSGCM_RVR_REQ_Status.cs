/// <summary>
/// Status request whose _Data declares no fields, so only the header identifies it; the reply type
/// is MSGSM_RVR_REQ_Status.
/// </summary>
public class MSGCM_RVR_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_RVR_REQ_Status);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_RVR_REQ_Status();
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
      
    }
    #endregion
}
