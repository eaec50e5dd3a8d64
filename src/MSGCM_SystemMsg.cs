using System.Collections.Generic;
using Newtonsoft.Json;

/**
 * @brief System Message
 * 완료
 */
public class MSGCM_SystemMsg : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_SystemMsg);
    public _Data m_Data = new _Data();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_SystemMsg();
    }

    #region Protocol_Data

    public class _Data : Protocol
    {
        /// <summary>
        /// Message index to start fetching from; -1 is the default.
        /// </summary>
        public int nIdx = -1;   //  몇 번째 메시지부터 가져오는 지 Index 설정
        /// <summary>
        /// Must match the kind the reply reports, so the client can tell which log it received.
        /// </summary>
        public int nChatKind = -1;  //  '-1'일 경우 - 전체 체팅, '0' ~ '2' - 팀원 정보, '-2' - 귓속말
    }
    #endregion
};

public class MSGSM_SystemMsg : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_SystemMsg);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
        public List<_Chat> Log_Chat_All = new List<_Chat>();    //  전체 ChatLog List
        /// <summary>
        /// Echoes the requested chat kind so the list can be routed to the right channel.
        /// </summary>
        public int nChatKind = -1;  //  전체 체팅 정보는 -1 팀 정보는 0 ~ 2
    }
    #endregion
};
