/// <summary>
/// Reply to MSGCM_RVR_Start with a header and an empty _Data.
/// </summary>
public class MSGSM_RVR_Start : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_RVR_Start);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol { }
    #endregion
}
