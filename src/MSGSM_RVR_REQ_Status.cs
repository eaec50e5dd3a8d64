/// <summary>
/// Reply to MSGCM_RVR_REQ_Status; like the request, its _Data declares no fields.
/// </summary>
public class MSGSM_RVR_REQ_Status : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_RVR_REQ_Status);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {

    }
    #endregion
}
