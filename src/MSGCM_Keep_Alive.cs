/**
 * @brief 서버 연결 유지를 요청 함
 * 완료
 */
public class MSGCM_Keep_Alive : Protocol
{
    /// <summary>
    /// Keeps the connection alive; both request and reply carry no payload.
    /// </summary>
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Keep_Alive);
    public _Null m_Data = new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Keep_Alive();
    }
}

/**
 * @brief Ack
 */
public class MSGSM_Keep_Alive : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Keep_Alive);
    public _Null m_Data = new _Null();
};
