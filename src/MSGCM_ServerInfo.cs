/**
 * @brief 서버 정보를 요청 함
 * 완료
 */
public class MSGCM_ServerInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_ServerInfo);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_ServerInfo();
    }

    #region Protocol_Data

    public class _Data : Protocol
    {
        /// <summary>
        /// Field initializers run for each new _Data, so the client major version and
        /// ServerKey.serverKey are read every time a request is built, not once.
        /// </summary>
        public int nMajorVersion = VersionHelper.ClientMajorVersion;
        public string szServerKey = ServerKey.serverKey;
    }
    #endregion
};
