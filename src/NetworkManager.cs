using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using MiniJSON;

public class NetworkManager : MonoBehaviour
{
    int maxErrorCount = 3;

    int errorCount = 0;

    public delegate void EventHandler(Protocol protocol);

    #region Variable
    public int serverInfozIdx = 0;
    public int serverIndex = -1;
    string url = "api-host.example";

    int port = 22300;
    public string Url => url;
    public int Port => port;

    public string ServerURL
    {
        get
        {
            return string.Format("http://{0}:{1}/GQ/", url, port);
        }
    }

    public string ServerURLForRaid
    {
        get
        {
            return string.Format("http://{0}:{1}/GQ/", GlobalVariables.IP, GlobalVariables.Port);
        }
    }

    public List<_ServerInfo> ServerInfoz = new List<_ServerInfo>();
    public List<_ServerInfo> ErrorServerInfoz = new List<_ServerInfo>();

    private float elapsedTime = 0;
    private float errorWait = 0;
    private DateTime prevTime;

    private int keepAliveCount = 0;
    private bool keepAliveSended = false;
    private static float keepAliveTime = 60f;


    private Queue<__SendUnit> m_queueSending = new Queue<__SendUnit>();
    private static bool m_waitingRecv = false;
    public bool waitingRecv { get { return m_waitingRecv; } }

    private static Stack<bool> sendState = new Stack<bool>();
    private static bool __canSend = true;

    public static bool canSend
    {
        get
        {
            return __canSend;
        }
        private set
        {
            if ( value == false )
            {
                if ( GlobalVariables.Instance.MissionType != MissionType.Raid && GlobalVariables.Instance.MissionType != MissionType.Tutorial )
                {
                    __canSend = value;
                }
            }
            else
            {
                __canSend = value;
            }
        }
    }

    public static bool ShowLog { get; set; }
    public static bool ShowPopup { get; set; }
    public static TimeSpan ServerTimeOffset { get; set; }
    #endregion
    #region Instance Component
    private static NetworkManager instance = null;

    public static NetworkManager Instance
    {
        get
        {
            if ( instance == null )
            {
                NetworkManager manager = FindObjectOfType<NetworkManager>();

                if ( manager == null )
                {
                    GameObject go = new GameObject( "NetworkManager" );
                    manager = go.AddComponent<NetworkManager>();
                }

                instance = manager;
            }

            return instance;
        }
    }
    #endregion
    #region MonoBehaviour Functions
    void Awake()
    {
        instance = this;

        ShowLog = true;
        ShowPopup = false;

        prevTime = DateTime.Now;
        m_waitingRecv = false;
        m_queueSending.Clear();
    }

    void Update()
    {
        if ( string.IsNullOrEmpty( Protocol.Id ) == false )
        {
            DateTime now = DateTime.Now;

            float delta = (float)(now - prevTime).TotalSeconds;
            delta = Mathf.Clamp( delta, 0, 60 );

            elapsedTime += delta;

            if ( elapsedTime > keepAliveTime )
            {
                elapsedTime -= keepAliveTime;
                keepAliveCount++;
            }

            if ( errorWait > 0 )
            {
                errorWait -= delta;
            }

            prevTime = now;
        }

        if ( canSend && !m_waitingRecv && m_queueSending.Count > 0 )
        {
            m_waitingRecv = true;
            __SendUnit _sendUnit = m_queueSending.Dequeue();
            Send2( _sendUnit.protocol, _sendUnit.result );
        }
    }
    #endregion

    public static void PushSendState( bool bState)
    {
        sendState.Push( canSend );
        canSend = bState;
    }

    public static void PopSendState()
    {
        if ( sendState.Count > 0 )
        {
            canSend = sendState.Pop();
        }
        else
        {
            canSend = true;
        }
    }

    public static void PopAllSendState()
    {
        sendState.Clear();
        canSend = true;
    }

    public static int DebugNumStateStack()
    {
        return sendState.Count;
    }

    #region NetworkService
    /// <summary>
    /// Send에서 사용하기 위해 클래스로 정의
    /// </summary>
    private class __SendUnit
    {
        public Protocol protocol;
        public EventHandler result;
        public __SendUnit( Protocol p, EventHandler eh )
        {
            protocol = p;
            result = eh;
        }
    }

    public void UpdateServerInfoz( List<_ServerInfo> serverInfoz )
    {
        ServerInfoz = serverInfoz;
        ErrorServerInfoz.Clear();
        if ( ServerInfoz.Count > 0 )
        {
            serverInfozIdx = UnityEngine.Random.Range( 0, ServerInfoz.Count );
            serverIndex = ServerInfoz[serverInfozIdx].nIdx;
            url = ServerInfoz[serverInfozIdx].GetHostAddress();
            port = ServerInfoz[serverInfozIdx].nPort;
        }
    }

    /// <summary>
    /// 네트워크 오류인 경우 서버를 변경
    /// </summary>
    void ChangeServer()
    {
        if ( serverInfozIdx >= ServerInfoz.Count )
        {
            return;
        }

        ErrorServerInfoz.Add( ServerInfoz[serverInfozIdx] );
        ServerInfoz.RemoveAt( serverInfozIdx );
        if ( ServerInfoz.Count == 0 )
        {
            ServerInfoz.AddRange( ErrorServerInfoz );
            ErrorServerInfoz.Clear();
            if ( ServerInfoz.Count < 0 )
            {
                return;
            }
            serverInfozIdx = UnityEngine.Random.Range( 0, ServerInfoz.Count );
            serverIndex = ServerInfoz[serverInfozIdx].nIdx;
            url = ServerInfoz[serverInfozIdx].GetHostAddress();
            port = ServerInfoz[serverInfozIdx].nPort;
        }
        else
        {

            serverInfozIdx = UnityEngine.Random.Range( 0, ServerInfoz.Count );
            serverIndex = ServerInfoz[serverInfozIdx].nIdx;
            url = ServerInfoz[serverInfozIdx].GetHostAddress();
            port = ServerInfoz[serverInfozIdx].nPort;
        }
    }

    /// <summary>
    /// 오류 발생시 오류 코드를 분석하여 팝업을 띄움
    /// </summary>
    /// <param name="errorCode">오류 코드</param>
    /// <returns>처리에 성공하면 true 아니면 false</returns>
    bool ShowErrorPopup( int errorCode )
    {
        if ( CommonUI.Instance != null )
        {
            switch ( errorCode )
            {
                case 133: // 요청 패킷 정보가 올바르지 않습니다.
                case 134: // 정보를 읽는 Command가 없습니다.
                case 135: // Command가 null 입니다. CommandError.5
                case 136: // 요청 중인 Command값의 Handler가 존재하지 않습니다.
                case 137: // 요청자가 존재하지 않습니다. CommandError.7
                case 138: // 패킷 처리 중 오류가 발생하였습니다. CommandError.8
                case 139: // 패킷 처리 중 정의되지 않은 오류가 발생하였습니다. CommandError.9
                case 140: // 인증되지 않은 사용자 입니다. CommandError.10
                case 141: // 복호화 대상 문자열이 null 입니다.
                case 142: // 복호화 중 본 서버의 Key와 다른 Key를 사용하였습니다.
                case 143: // 문자열 복호화 중 길이가 올바르지 않습니다.
                case 144: // 문자열 복호화 중 Assing에 실패하였습니다.
                case 145: // 문자열 복호화 중 오류가 발생하였습니다.
                case 146: // 압축해제 중 오류가 발생하였습니다.
                case 147: // UnZip()에서 오류가 발생하였습니다.
                case 148: // 핵우려가 있습니다.
                case 149: // JSON Parsing 시 오류가 발생하였습니다.
                case 150: // 요청 패킷이 없습니다.
                case 151: // 요청 패킷이 부족합니다.
                case 152: // 요청 패킷의 Commnad가 Server TCP Status에 없습니다.
                case 153: // 요청 패킷의 Commnad가 Server Database Status에 없습니다.
                case 154: // Commnad가 BugReport인 경우 SOAP통신이 실패한 경우입니다.
                case 155: // Commnad가 SOAP 통신 다른 값인 경우 SOAP통신이 실패한 경우입니다.
                case 156: // 특정 보유 개수 초과 오류
                case 12: // 이미 요청된 커맨드 입니다.
                case 13: // 유효하지 않은 커맨드 입니다.
                case 14: // 일부 커맨드는 LoginKey 값이 있어야 합니다.

                    ChangeServer();
                    return false;
                case 5:  // 유료재화 부족
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Shop_InsufficientCash_PopupTitle ),
                        LanguageData.UIString( LanguageKey.Shop_InsufficientCash_PopupDesc ),
                        null,
                        () =>
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false
                        );
                    break;
                case 55:
                    DebugEx.Log( "ErrorCode 55 : Receipt is already in" );
                    break;
                case 60: // Session 값이 맞지 않음
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Error_Title ),
                        LanguageData.UIString( LanguageKey.Error_Network_Session ),
                        null,
                        () =>
                        {
                            Application.Quit();
                        }
                        , false
                        );
                    break;
                case 159:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Friend_FriendMaxPopup_Title ),
                        LanguageData.UIString( LanguageKey.Friend_TargetFriendMaxPopup_Desc ),
                        null,
                        () =>
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false
                        );
                    break;
                case 227:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.SpecialQuest_Popup_Title ), 
                        LanguageData.UIString( LanguageKey.SpecialQuest_Cannot_Entrance ), null,
                        () =>
                        {
                            LoadingSpinner.Instance.Hide();
                            MainMenuPanelManager.Instance.ChangePrevPanel();
                        }
                        , false 
                    );
                    break;
                case 234:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Error_Title ),
                        LanguageData.UIString( LanguageKey.Error_Version_Desc ), null,
                        () =>
                        {
                            Application.OpenURL( "market://details?id=com.example.client" );
                            StartCoroutine(GlobalVariables.Instance.WaitForOneSecond());
                        }
                        , false );
                    break;
                case 240:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Error_Title ),
                        LanguageData.UIString( LanguageKey.Error_PvP_Already_Request ),
                        null,
                        () =>
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false );
                    break;
                case 241:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Error_Title ),
                        LanguageData.UIString( LanguageKey.Error_PvP_Already_Requested ),
                        null,
                        () =>
                        {
                            LoadingSpinner.Instance.Hide();
                        }
                        , false );

                    break;
                case 249:
                    LoadingSpinner.Instance.Hide();
                    break;
                case 251:
                    LoadingSpinner.Instance.Hide();
                    break;

                case 253:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Title ),
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Desc_2 ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;

                case 254:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Title ),
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Desc_3 ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;

                case 255:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Title ),
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Desc_4 ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;

                case 256:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Title ),
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Desc_1 ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;

                case 257:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Title ),
                        LanguageData.UIString( LanguageKey.Coupon_Use_Fail_Desc_5 ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;

                case 269:
                    break;
                case 271:
                    CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Error_Title ), 
                        LanguageData.UIString( LanguageKey.Error_GetMoreFP ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;
                case 272:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.SpecialQuest_Popup_Title ),
                        LanguageData.UIString( LanguageKey.SpecialQuest_Cannot_Entrance ), 
                        null,
                        () => 
                        {
                            LoadingSpinner.Instance.Hide(); 
                            MainMenuPanelManager.Instance.ChangePrevPanel();
                        },
                        false );
                    break;
                case 278:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Error_Title ),
                        LanguageData.UIString( LanguageKey.Error_Use_Locked_Card ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); },
                        false );
                    break;

                case 296:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Error_Title ), 
                        LanguageData.UIString( LanguageKey.Error_System_Maintenance ), 
                        null,
                        () => 
                        {
                            LoadingSpinner.Instance.Hide();
                            Application.Quit();
                        },
                        false );
                    break;

                case 57: // 인터넷 연결 여부 체크
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Error_Title ),
                        LanguageData.UIString( LanguageKey.Error_Network ), 
                        null,
                        () => 
                        {
                            LoadingSpinner.Instance.Hide();
                        },
                        false );
                    break;
                case 281:
                    CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Community_Fleet_Btn ), 
                        LanguageData.UIString( LanguageKey.Fleet_Delay_JoinRequest ), 
                        null,
                        () => 
                        {
                            LoadingSpinner.Instance.Hide();
                            MainMenuPanelManager.Instance.ChangePrevPanel();
                        } , false );
                    break;
                case 283:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Error_Title ), 
                        LanguageData.UIString( LanguageKey.Fleet_Create_NeedCash ), 
                        null,
                        () => 
                        {
                            LoadingSpinner.Instance.Hide();
                            MainMenuPanelManager.Instance.ChangePrevPanel();
                        } , false );
                    break;
                case 284:
                    CommonPopup.Instance.SetPopup( 
                        LanguageData.UIString( LanguageKey.Error_Title ), 
                        LanguageData.UIString( LanguageKey.Fleet_Failed_JoinRequest ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); }, false );
                    break;
                case 286:
                    CommonPopup.Instance.SetPopup(
                        LanguageData.UIString( LanguageKey.Error_Title ), 
                        LanguageData.UIString( LanguageKey.Fleet_Failed_AllowJoin ),
                        null,
                        () => { LoadingSpinner.Instance.Hide(); }, false );
                    break;
                case 293:
                    CommonPopup.Instance.SetPopup( LanguageData.UIString( LanguageKey.Error_Title ), 
                        LanguageData.UIString( LanguageKey.Fleet_Create_NameCrash ), 
                        null,
                        () => { LoadingSpinner.Instance.Hide(); }
                        , false );
                    break;
                default:  // 미정의 오류
                    LoadingSpinner.Instance.Hide();
                    return false;

            }
        }
        else if ( LoadingSpinner.Instance != null )
        {
            LoadingSpinner.Instance.Hide();
        }
        return true;
    }

    private void ShowErrorPopup(string DescString, EventHandler callback)
    {
        if (callback != null)
            callback(null);
    }

    /// <summary>
    /// 통신을 호출
    /// </summary>
    /// <param name="protocol">전송 내용이 담긴 객체</param>
    /// <param name="result">결과 처리를 위한 대리자</param>
    public static void Send(Protocol protocol, EventHandler result)
    {
        if ( Instance.m_queueSending.Count < 1 )
        {
            if ( canSend )
            {
                if ( m_waitingRecv )
                {
                    Instance.m_queueSending.Enqueue( new __SendUnit( protocol, result ) );
                }
                else
                {
                    Instance.Send2( protocol, result );
                }
            }
            else
            {
                Instance.m_queueSending.Enqueue( new __SendUnit( protocol, result ) );
            }
        }
        else
        {
            Instance.m_queueSending.Enqueue( new __SendUnit( protocol, result ) );
        }
    }

    private void Send2( Protocol protocol, EventHandler result )
    {
        m_waitingRecv = true;
        StartCoroutine( SendProtocol( protocol, result ) );
    }

    /// <summary>
    /// 서버로 전송하여 응답을 받음
    /// </summary>
    /// <param name="protocol">전송 내용이 담긴 객체</param>
    /// <param name="result">결과 처리를 위한 대리자</param>
    private IEnumerator SendProtocol(Protocol protocol, EventHandler result)
    {
        Hashtable msg = new Hashtable();
        msg.Add("Msg", protocol.SerializeField());

        string data = Json.Serialize(msg);

        Dictionary<string, string> header = new Dictionary<string, string>();
        header.Add("Content-Type", "text/json");

        bool OneWay = protocol is MSGCM_SystemMsg || protocol is MSGCM_Dev_500_MSG || protocol is MSGCM_Dev_Client_BugReport || protocol is MSGCM_Dev_Mail_Client;
        bool isTimeout = true;
        int retryCount = 0;
        int retryMax = 5;

        if ( OneWay )
            retryMax = 1;

        WWW www = null;
        while ( isTimeout && retryCount < retryMax )
        {
            string encrypt = Cryptography.Encrypt( data );
            byte[] zip = Zlib.Zip( Encoding.UTF8.GetBytes( encrypt ) );

            // Raid 프로토콜 Global IP, Port 사용
            if ( protocol is MSGCM_Raid_Info_List 
                || protocol is MSGCM_Raid_Attack 
                || protocol is MSGCM_Raid_REQ_Status 
                || protocol is MSGCM_Raid_End
                || protocol is MSGCM_Raid_Enter)
            {
                if( GlobalVariables.IP != string.Empty || GlobalVariables.Port != 0)
                {
                    DebugEx.Log("A");
                    www = new WWW( ServerURLForRaid, zip, header );
                }
                else
                {
                    DebugEx.Log("B");
                    www = new WWW( ServerURL, zip, header );
                }
            }
            else
            {
                DebugEx.Log("C:"+ServerURL);
                www = new WWW( ServerURL, zip, header );
            }

            DateTime sendTime = DateTime.Now;
            isTimeout = false;
            while ( !www.isDone )
            {
                yield return null;
                if ( (DateTime.Now - sendTime).TotalSeconds > 10 )
                {
                    isTimeout = true;
                    retryCount++;
                    if ( retryCount < retryMax )
                    {
                        DebugEx.Log( "Timeout. Change Server : " + ServerURL );
                        ChangeServer();
                    }
                    else
                    {
                        DebugEx.Log( "Timeout. Retry connection : " + ServerURL );
                    }
                    break;
                }
            }
        }

        m_waitingRecv = false;

        if ( !OneWay )
        {
            if ( isTimeout )
            {
                if ( ShowLog )
                {
                    DebugEx.LogError( "www timeout : " + protocol.GetType().ToString() );
                }
                if ( ShowPopup )
                {
                    ShowErrorPopup( LanguageData.UIString( LanguageKey.Error_Network_Timeout ), result );
                }
            }

            if ( www == null )
            {
                if ( ShowLog )
                {
                    DebugEx.LogError( "www null : " + protocol.GetType().ToString() );
                }
                if ( ShowPopup )
                {
                    ShowErrorPopup( LanguageData.UIString( LanguageKey.Error_Network_Nullwww ), result );
                }
            }
            else if ( www.error != null )
            {
                if ( ShowLog )
                {
                    DebugEx.LogError( "[E] " + www.error );

                    if ( Application.internetReachability == NetworkReachability.NotReachable )
                    {
                        DebugEx.LogError( "Error: cannot connect to internet." );
                    }
                    else
                    {
                        DebugEx.LogWarning( "Internet is OK." );
                    }
                }

                if ( www.error.Contains( "500" ) && protocol is MSGCM_Dev_500_MSG == false && protocol is MSGCM_Dev_Client_BugReport == false )
                {
                    IDictionary msgDic = msg[ "Msg" ] as IDictionary;
                    IDictionary headerDic = msgDic[ "MSGHeader" ] as IDictionary;
                    long cmd = (long)headerDic[ "nCmd" ];

                    SendError( cmd, data );
                }

                if ( ShowPopup )
                {
                    ShowErrorPopup( string.Format( LanguageData.UIString( LanguageKey.Error_Network_ErrorCode ), www.error ), result );
                }
            }
        }

        if ( isTimeout == true || www == null || www.error != null )
        {
            if(isTimeout == true)
            {
                DebugEx.Log("Time over.");
            }
            if(www == null)
            {
                DebugEx.Log("www is null.");
            }
            if ( www.error != null )
            {
                DebugEx.Log( "www.error is not null." );
                DebugEx.Log( www.error );
                DebugEx.Log( www.error.ToString() );
            }
            if ( errorCount >= maxErrorCount )
            {
                CommonPopup.Instance.SetPopup(
                    LanguageData.UIString( LanguageKey.Error_Title ),
                    LanguageData.UIString( LanguageKey.Error_Network ),
                    null,
                    () =>
                    {
                        Application.Quit();
                    }
                    , false );
            }
            errorCount++;
            yield break;
        }

        errorCount = 0;
        byte[] unzip = Zlib.Unzip( www.bytes );
        yield return null;

        string unzipText = Encoding.UTF8.GetString( unzip );
        unzipText = unzipText.Replace( "\"", string.Empty );
        string text = Cryptography.Decrypt( unzipText );
        yield return null;

        IDictionary response = (IDictionary)Json.Deserialize( text );
        yield return null;

        DebugEx.Log( string.Format( "Message Receive : {0}", protocol.GetType().ToString() ) );
        Protocol p = null;
        try
        {
            p = Protocol.Process(protocol, response);
        }
        catch ( Exception e )
        {
            DebugEx.LogError( e.StackTrace );
            DebugEx.LogError( e.Message );
            yield break;
        }
        yield return null;

        long serverTimeStamp = (long)((response[ "MSGHeader" ] as IDictionary)[ "nTimeStamp" ]);
        if ( serverTimeStamp > 0 )
        {
            LAUtils.SetServerTime( serverTimeStamp );
        }

        bool bResult = (bool)((response[ "MSGHeader" ] as IDictionary)[ "bResult" ]);

        if ( bResult == false )
        {
            int errorCode = -1;

            if ( response.Contains( "nKind" ) )
            {
                errorCode = (int)((long)response[ "nKind" ]);
                DebugEx.Log( "Error: " + errorCode );

                if ( ShowErrorPopup( errorCode ) == true )
                {
                    yield break;
                }
            }
            else
            {
                LoadingSpinner.Instance.Hide();
            }

            // 에러 메시지 확인
            string errorMsg = string.Empty;
            errorMsg = LanguageData.GetServerMsgString( errorCode );

            // 해외 에러 보고서 쏘기 
            if ( protocol is MSGCM_Dev_Mail_Client == false && protocol is MSGCM_Dev_Client_BugReport == false )
            {
                string title = "Network Error Code : " + errorCode;
                StringBuilder content = new StringBuilder();
                content.Append( string.Format( "Client Version : {0}\n\n", VersionHelper.GetVersion() ) );
                content.Append( "CM\n" );
                content.Append( data );
                content.Append( "\n\n" );
                content.Append( string.Format( "Error Code : {0}\n\n", errorCode ) );
                content.Append( "SM\n" );
                content.Append( text );
                content.Append( "\n\n" );
                content.Append( "URL\n" );
                content.Append( ServerURL );
                content.Append( "\n\n" );

                if ( UserData.Instance.PCInfo != null )
                {
                    content.Append( "PCInfo\n" );
                    content.Append( UserData.Instance.PCInfo.ToString() );
                    content.Append( "\n\n" );
                }

                yield return null;

                SendMailClient( title, content.ToString() );

                yield return null;

                DevClientBugReport( content.ToString() );
            }
        }
        else
        {
            if ( result != null )
                result( p );
        }
    }
    #endregion

    #region Dev
    public static void SendMailClient( string mailTitle, string mailBody )
    {
        var p = new MSGCM_Dev_Mail_Client();
        p.m_Data.szMailTitle = mailTitle;
        p.m_Data.szMailBody = mailBody;
        Send( p, ( Protocol protocol ) => { } );
    }

    public static void SendError( long cmd, string msg )
    {
        var p = new MSGCM_Dev_500_MSG();
        p.m_Data.MSG = msg;
        p.m_Data.nCmd = cmd;
        Send( p, ( Protocol protocol ) => { } );
    }
    #endregion

    #region Ping pong
    /// <summary>
    /// 죽지 않게 해주는 유틸리티
    /// </summary>
    /// <param name="callback"></param>
    public static void PingPong( EventHandler callback )
    {
        var p = new MSGCM_PING_PONG();
        Send(p, callback);
    }
    #endregion

    #region Message Transfer
    /// <summary>
    /// 시스템 메시지를 보겠습니다. ( 채팅창 )
    /// </summary>
    /// <param name="callback"></param>
    public static void SystemMsgForChatBox( int nChatKind, int nIdx, EventHandler callback )
    {
        if ( Instance.m_queueSending.Count < 1 )
        {
            if ( canSend )
            {
                if ( m_waitingRecv )
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        var p = new MSGCM_SystemMsg();
        {
            p.m_Data.nIdx = nIdx;
            p.m_Data.nChatKind = nChatKind;
        }
        Send( p, callback );
    }

    /// <summary>
    /// 시스템 메시지를 보겠습니다. ( 자동 스크롤 )
    /// </summary>
    /// <param name="callback"></param>
    public static void SystemMsgForAutoScroll( EventHandler callback )
    {
        if ( Instance.m_queueSending.Count < 1 )
        {
            if ( canSend )
            {
                if ( m_waitingRecv )
                {
                    return;
                }
            }
            else
            {
                return;
            }
        }
        else
        {
            return;
        }

        var p = new MSGCM_SystemMsg();
        {
            p.m_Data.nIdx = -1;
            p.m_Data.nChatKind = (int)ESystemMsgType.Auto_Scroll;
        }
        Send( p, callback );
    }
    #endregion

    #region Resource Update
    /// <summary>
    /// AssetBundle 및 StreamingAssets 버전을 서버로부터 가져옵니다.
    /// </summary>
    /// <param name="callback"></param>
    public static void Version(EventHandler callback)
    {
        MSGCM_Version p = new MSGCM_Version();
        Send(p, callback);
    }
    #endregion

    #region Login
    /// <summary>
    /// 게임 로그인
    /// </summary>
    /// <param name="loginKey"></param>
    /// <param name="callback"></param>
    public static void Login(string loginKey, string userEmail, EventHandler callback)
    {
        GlobalVariables.bIsLogined = true;
        Protocol.ResetSession();

        var p = new MSGCM_Login();
        {
            p.m_Data.szLoginKey = loginKey;
            p.m_Data.szDeviceModel = SystemInfo.deviceModel;
            p.m_Data.szProcessorType = SystemInfo.processorType;
            p.m_Data.szOSInfo = SystemInfo.operatingSystem;
            p.m_Data.szUDID = SystemInfo.deviceUniqueIdentifier;
            p.m_Data.szEmail = userEmail;
        }
        Send(p, callback);
    }

    /// <summary>
    /// PCInfo_ID를 통해 PC와 관련된 정보(닉네임, 계정 등)를 가지고 온다
    /// </summary>
    /// <param name="channelName"></param>
    /// <param name="appName"></param>
    /// <param name="loginKey"></param>
    /// <param name="callback"></param>
    public static void FindPCInfoByID(string channelName, string appName, string loginKey, EventHandler callback)
    {
        var p = new MSGCM_FindPCInfoByID();
        {
            p.m_Data.szFind_id = channelName + appName + loginKey;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 계정 아이디 바꾸기(타겟 계정이 생성되어 있는 경우 타겟 계정을 삭제하고, 바꾸려는 계정을 접속 시킨다)
    /// </summary>
    /// <param name="fromChannelName"></param>
    /// <param name="fromAppName"></param>
    /// <param name="fromLoginKey"></param>
    /// <param name="toChannelName"></param>
    /// <param name="toAppName"></param>
    /// <param name="toLoginKey"></param>
    /// <param name="callback"></param>
    public static void ChangeID(string fromChannelName, string fromAppName, string fromLoginKey,
        string toChannelName, string toAppName, string toLoginKey, EventHandler callback)
    {
        var p = new MSGCM_ChangeID();
        {
            p.m_Data.m_From.szChannelName = fromChannelName;
            p.m_Data.m_From.szAppName = fromAppName;
            p.m_Data.m_From.szLoginKey = fromLoginKey;

            p.m_Data.m_To.szChannelName = toChannelName;
            p.m_Data.m_To.szAppName = toAppName;
            p.m_Data.m_To.szLoginKey = toLoginKey;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 로그인시 비정상 종료하여 특정 초기값이 입력 안되는 경우 
    /// InitElement_None = 0,
    /// InitElement_SNSPlayer	= 1,
    /// InitElement_Army = 2,
    /// InitElement_Mission = 4,
    /// </summary>
    /// <param name="callback"></param>
    public static void InitUserInfo(int initElement, EventHandler callback)
    {
        var p = new MSGCM_InitUserInfo();
        {
            p.m_Data.nInitElement = initElement;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 서버 리스트를 갖고 옵니다.
    /// </summary>
    /// <param name="callback"></param>
    public static void ServerInfo(EventHandler callback)
    {
        MSGCM_ServerInfo p = new MSGCM_ServerInfo();
        Send(p, callback);
    }
    #endregion

    #region Friend
    /// <summary>
    /// 닉네임 변경
    /// </summary>
    /// <param name="nick"></param>
    /// <param name="callback"></param>
    public static void ChangeNickName(string nick, EventHandler callback)
    {
        var p = new MSGCM_Change_NickName();
        {
            p.m_Data.szNickName = nick;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 추천 친구 가지고 오기
    /// </summary>
    /// <param name="callback"></param>
    /// MSGCM_Buddyz_Recommend
    public static void BuddyRecommend(EventHandler callback)
    {
        MSGCM_Buddyz_Recommend p = new MSGCM_Buddyz_Recommend();
        Send(p, callback);
    }
    
    /// <summary>
    /// LoginKey 로 친구 검색
    /// </summary>
    /// <param name="loginKey"></param>
    /// <param name="callback"></param>
    public static void BuddySearchLoginKey(int loginKey, EventHandler callback)
    {
        var p = new MSGCM_Buddy_Search();
        {
            p.m_Data.nType  = 2;
            p.m_Data.szLoginKey = loginKey.ToString();
        }
        Send(p, callback);
    }

    /// <summary>
    /// 닉네임으로 친구 검색
    /// </summary>
    /// <param name="nickname"></param>
    /// <param name="callback"></param>
    public static void BuddySearchNickname(string nickname, EventHandler callback)
    {
        MSGCM_Buddy_Search p = new MSGCM_Buddy_Search();
        {
            p.m_Data.nType = 0;
            p.m_Data.szID = nickname;
        }
        Send(p, callback);
    }

    /// <summary>
    /// Idx로 친구 검색
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="callback"></param>
    public static void BuddySearchIdx(int idx, EventHandler callback)
    {
        MSGCM_Buddy_Search p = new MSGCM_Buddy_Search();
        {
            p.m_Data.nType = 0;
            p.m_Data.nIdx = idx;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 친구 추가
    /// </summary>
    /// <param name="nIdx"></param>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void BuddyReqAdd(int nIdx, string id, EventHandler callback)
    {
        var p = new MSGCM_Buddy_ReqAdd();
        {
            p.m_Data.nIdx = nIdx;
            p.m_Data._id = id;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 친구 신청을 취소
    /// </summary>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void BuddyCancel(string id, EventHandler callback)
    {
        var p = new MSGCM_ReqBuddyCancel();
        {
            p.m_Data._id = id;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 친구 수락
    /// </summary>
    /// <param name="nIdx"></param>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void BuddyAcceptAdd(int nIdx, string id, EventHandler callback)
    {
        var p = new MSGCM_Buddy_AcceptAdd();
        {
            p.m_Data.nIdx = nIdx;
            p.m_Data._id = id;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 친구 요청 거절
    /// </summary>
    /// <param name="nIdx"></param>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void BuddyRejectAdd(int nIdx, string id, EventHandler callback)
    {
        var p = new MSGCM_Buddy_RejectAdd();
        {
            p.m_Data.nIdx = nIdx;
            p.m_Data._id = id;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 친구 삭제
    /// </summary>
    /// <param name="nIdx"></param>
    /// <param name="id"></param>
    /// <param name="callback"></param>
    public static void BuddyDel(int nIdx, string id, EventHandler callback)
    {
        var p = new MSGCM_Buddy_Del();
        {
            p.m_Data.nIdx = nIdx;
            p.m_Data._id = id;
        }
        Send(p, callback);
    }

    /// <summary>
    /// 우정P 수령
    /// </summary>
    /// <param name="callback"></param>
    /// MSGCM_ReceivedFPInfo
    public static void ReceivedFPInfo(EventHandler callback)
    {
        MSGCM_ReceivedFPInfo p = new MSGCM_ReceivedFPInfo();
        Send(p, callback);
    }
    #endregion

    #region InGame - 게임 완료 시
    /// <summary>
    /// 전투 시작(기록시간 기준)
    /// 사용 아이템 리스
    /// </summary>
    /// <param name="callback"></param>
    public static void GameStart(int missionIdx, System.Collections.Generic.List<int> usedItems, int buddyPaymentType ,EventHandler callback)
    {
        var p = new MSGCM_GAME_START();
        p.m_Data.nMissionIdx = missionIdx;

        if ( usedItems != null )
        {
            p.m_Data.nItemIdxz = usedItems;
        }

        p.m_Data.nBuddyPaymentType = buddyPaymentType;

        Send( p, callback );
    }

    /// <summary>
    /// 전투 결과
    /// </summary>
    /// <param name="missionIdx">미션 고유 인덱스</param>
    /// <param name="grade">등급 (1성, 2성, 3성)</param>
    /// <param name="killEnemy">처치한 미니언 수</param>
    /// <param name="killBoss">처치한 보스 수</param>
    /// <param name="gainGhem">획득한 WP</param>
    /// <param name="bonusExp">보너스 경험치</param>
    /// <param name="callback"></param>
    public static void GameResult( int missionIdx, int grade, int killEnemy, int killBoss, 
        int gainGhem, float bonusGhem, float bonusExp, bool bSuccess, int nBuddyIdx, int nBuddyType, string szBuddy_Id, EventHandler callback)
    {
        var p = new MSGCM_GAME_RESULT();
        p.m_Data.nMissionIdx = missionIdx;
        p.m_Data.nGrade = grade;
        p.m_Data.nKillEnemyPlaneCnt = killEnemy;
        p.m_Data.nKillBossCnt = killBoss;
        p.m_Data.nGainGhem = gainGhem;
        p.m_Data.fBonusGhem = bonusGhem;
        p.m_Data.fBonusExp = bonusExp;
        p.m_Data.nBuddyIdx = nBuddyIdx;
        p.m_Data.bIsBuddy = nBuddyIdx >= 0;
        p.m_Data.bSuccess = bSuccess;
        p.m_Data.szBuddy_Id = szBuddy_Id;

        switch (nBuddyType)
        {
            case -1:
                nBuddyType = 3;
                break;

            case 0:
                nBuddyType = 1;
                break;

            case 1:
                nBuddyType = 4;
                break;

            case 2:
                nBuddyType = 4;
                break;

            case 3:
                nBuddyType = 0;
                break;

            default:
                nBuddyType = 0;
                break;
        }
        p.m_Data.nBuddyType = nBuddyType;

        canSend = true;
        Send(p, callback);
    }

    /// <summary>
    /// 보상(상자)
    /// </summary>
    /// <param name="missionIdx"></param>
    /// <param name="clearCount"></param>
    /// <param name="grade"></param>
    /// <param name="callback"></param>
    public static void RewardBox(int missionIdx, int clearCount, int grade, EventHandler callback)
    {
        var p = new MSGCM_RewardBox();
        p.m_Data.nMissionType = 0; // 0 = 담당
        p.m_Data.nMissionIdx = missionIdx;
        p.m_Data.nClearCount = clearCount;
        p.m_Data.nRetryType = -1;
        p.m_Data.nGrade = grade;
        p.m_Data.bDefault = true;
        Send(p, callback);
    }

    /// <summary>
    /// 보상 모두 보기(WP+초기 B.Exp)
    /// </summary>
    /// <param name="missionIdx"></param>
    /// <param name="callback"></param>
    public static void RewardBoxRetry(int missionIdx, int clearCount, int grade, EventHandler callback)
    {
        var p = new MSGCM_RewardBox();
        p.m_Data.nMissionType = 0; // 0 = 담당
        p.m_Data.nMissionIdx = missionIdx;
        p.m_Data.nClearCount = clearCount;
        p.m_Data.nRetryType = 4; // 중급Exp
        p.m_Data.nGrade = grade;
        p.m_Data.bDefault = false;
        Send(p, callback);
    }

    /// <summary>
    /// 전투 결과 보상(상자) (RAID)
    /// </summary>
    /// <param name="raidIdx"></param>
    /// <param name="callback"></param>
    public static void RewardBoxRaid(int raidIdx, EventHandler callback)
    {
        var p = new MSGCM_RewardBox();
        p.m_Data.nMissionType = 1; // 1 = 레이드
        p.m_Data.nMissionIdx = raidIdx;
        p.m_Data.nClearCount = 0;
        p.m_Data.nRetryType = -1;
        p.m_Data.nGrade = 0;
        p.m_Data.bDefault = true;
        Send(p, callback);
    }

    /// <summary>
    /// 전투 결과 보상 모두 보기(WP+초기 B.Exp) (RAID)
    /// </summary>
    /// <param name="raidIdx"></param>
    /// <param name="callback"></param>
    public static void RewardBoxRaidRetry(int raidIdx, EventHandler callback)
    {
        var p = new MSGCM_RewardBox();
        p.m_Data.nMissionType = 1; // 1 = 레이드
        p.m_Data.nMissionIdx = raidIdx;
        p.m_Data.nClearCount = 0;
        p.m_Data.nRetryType = 4; // 중급Exp
        p.m_Data.nGrade = 0;
        p.m_Data.bDefault = false;
        Send(p, callback);
    }

    /// <summary>
    /// 보상(상자) 서버에 메일로 보낸 보상을 요청하는 프로토콜
    /// </summary>
    /// <param name="giftIdx">리스트의 Idx</param>
    /// <param name="callback"></param>
    public static void RewardBoxGift(int giftIdx, EventHandler callback)
    {
        var p = new MSGCM_Gift_RewardBox();
        p.m_Data.nGiftIdx = giftIdx;
        p.m_Data.nRetryType = (int)Retry_ExpType.Beginner;
        p.m_Data.bdefault = true;
        Send(p, callback);
    }

    /// <summary>
    /// 보상 모두 보기(WP+초기 B.Exp) 서버에 메일로 보낸 보상을 요청하는 프로토콜
    /// </summary>
    /// <param name="giftIdx">리스트의 Idx</param>
    /// <param name="callback"></param>
    public static void RewardBoxGiftRetry(int giftIdx, EventHandler callback)
    {
        var p = new MSGCM_Gift_RewardBox();
        p.m_Data.nGiftIdx = giftIdx;
        p.m_Data.nRetryType = (int)Retry_ExpType.Beginner;
        p.m_Data.bdefault = false;
        Send(p, callback);
    }
    #endregion

    #region Card
    public static void CardUpgrade( int sourceIdx, System.Collections.Generic.List<int> materialIdxz, EventHandler callback )
    {
        var p = new MSGCM_Player_Upgrade();
        p.m_Data.nSourceCardIdx = sourceIdx;
        p.m_Data.nFromIdxz = materialIdxz;  //하단 UI 참조
        Send( p, callback );
    }

    public static void CardEvolution( int sourceIdx, System.Collections.Generic.List<int> materialIdxz, EventHandler callback )
    {
        var p = new MSGCM_Player_Evolution();
        p.m_Data.nSourceCardIdx = sourceIdx;
        p.m_Data.nFromIdxz = materialIdxz;  //하단 UI 참조
        Send( p, callback );
    }
    #endregion

    #region Card Inventory
    public static void CardzGet( EventHandler callback )
    {
        MSGCM_Cardz_Get p = new MSGCM_Cardz_Get();
        Send( p, callback );
    }

    public static void CardzSet( List<int> Deck0, List<int> Deck1, List<int> Deck2, List<int> Deck3, List<int> Deck4, EventHandler callback )
    {
        var p = new MSGCM_Cardz_Set();
        {
            p.m_Data.Deckz.Deck0 = Deck0;
            p.m_Data.Deckz.Deck1 = Deck1;
            p.m_Data.Deckz.Deck2 = Deck2;
            p.m_Data.Deckz.Deck3 = Deck3;
            p.m_Data.Deckz.Deck4 = Deck4;
        }
        Send( p, callback );
    }

    /// <summary>
    /// 카드 판매(다수)
    /// </summary>
    /// <param name="idxz"></param>
    /// <param name="callback"></param>
    public static void CardSell( List<int> idxz, EventHandler callback )
    {
        var p = new MSGCM_SHOP_SELL_Card();
        p.m_Data.nCardIdxz = idxz;
        Send( p, callback );
    }
    #endregion

    #region Card Upgrade
    public static void UpgradeActiveSkill( int cardInvenIdx, int upgradeCostType, EventHandler callback )
    {
        var p = new MSGCM_UpgradeActiveSkill();
        p.m_Data.nCardIdx = cardInvenIdx;
        p.m_Data.nUpgradeType = upgradeCostType;
        Send( p, callback );
    }

    public static void UpgradeEvadeSkill( int cardInvenIdx, int upgradeCostType, EventHandler callback )
    {
        var p = new MSGCM_UpgradeEvadeSkill();
        p.m_Data.nCardIdx = cardInvenIdx;
        p.m_Data.nUpgradeType = upgradeCostType;
        Send( p, callback );
    }

    public static void UpgradeWingman( int cardInvenIdx, int upgradeCostType, EventHandler callback )
    {
        var p = new MSGCM_UpgradeWingman();
        p.m_Data.nCardIdx = cardInvenIdx;
        p.m_Data.nUpgradeType = upgradeCostType;
        Send( p, callback );
    }
    #endregion

    #region Shop
    /// <summary>
    /// 상점 NP구입
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="callback"></param>
    public static void BuyGhem(int idx, EventHandler callback)
    {
        var p = new MSGCM_Shop_Buy_Ghem();
        p.m_Data.nIdx = idx;

        Send(p, callback);
    }

    public static void BuyInventory( EventHandler callback )
    {
        var p = new MSGCM_SHOP_BUY_ITEM();
        p.m_Data.nShopInfoIdx = ShopGameData.BuyInventoryIdx;
        p.m_Data.bIsUseItem = true;

        Send( p, callback );
    }

    /// <summary>
    /// 상점 BP구입(B.Power+10)
    /// </summary>
    /// <param name="bUseItem"></param>
    /// <param name="callback"></param>
    public static void BuyStamina( bool bUseItem, EventHandler callback )
    {
        var p = new MSGCM_SHOP_BUY_ITEM();
        p.m_Data.nShopInfoIdx = ShopGameData.StaminaChargeIdx;
        p.m_Data.bIsUseItem = bUseItem;

        Send( p, callback );
    }

    /// <summary>
    /// 상점 아이템 구매(1개씩)
    /// </summary>
    /// <param name="shopIdx"></param>
    /// <param name="callback"></param>
    public static void BuyItem( int shopIdx, bool isUseItem, EventHandler callback )
    {
        var p = new MSGCM_SHOP_BUY_ITEM();
        p.m_Data.nShopInfoIdx = shopIdx;
        p.m_Data.bIsUseItem = isUseItem;

        Send( p, callback );
    }

    public static void UseItem( int itemIdx, int amount, EventHandler callback )
    {
        MSGCM_Use_Item p = new MSGCM_Use_Item();
        {
            p.m_Data.nItemIdx = itemIdx;
            p.m_Data.nAmount = amount;
        }

        Send( p, callback );
    }

    /// <summary>
    /// 상점 가챠 구입(20개씩)
    /// </summary>
    /// <param name="idx"></param>
    /// <param name="callback"></param>
    public static void BuyGacha(int idx, EventHandler callback)
    {
        var p = new MSGCM_SHOP_BUY_GOTCHA();
        p.m_Data.nGachaIdx = idx;
        Send(p, callback);
    }
    #endregion

    #region Note
    /// <summary>
    /// 쪽지 가져오기
    /// </summary>
    /// <param name="callback"></param>
    public static void NoteGet(EventHandler callback)
    {
        MSGCM_NOTE_GET note = new MSGCM_NOTE_GET();
        Send(note, callback);
    }

    public static void NoteSend(long toUserIdx, string toUserName, string chat, EventHandler callback)
    {
        MSGCM_NOTE_SEND p = new MSGCM_NOTE_SEND();
        {
            p.m_Data.m_Chat.nChatKind = (int)ESystemMsgType.Note_Message;
            p.m_Data.m_Chat.nToGameUserIdx = toUserIdx;
            p.m_Data.m_Chat.szToGameUserName = toUserName;
            p.m_Data.m_Chat.szChat = chat;
        }

        Send(p, callback);
    }

    public static void ChatSend(string szChat, int nChatKind, int nIdx, EventHandler callback)
    {
        if (szChat.Trim() == string.Empty) return;
        MSGCM_CHAT_SEND p = new MSGCM_CHAT_SEND();
        {
            p.m_Data.m_Chat.nIdx = nIdx;
            p.m_Data.m_Chat.nChatKind = nChatKind;
            p.m_Data.m_Chat.szChat = szChat;
            p.m_Data.m_Chat.nFromGameUserIdx = Protocol.AccountIdx;
            p.m_Data.m_Chat.szFrom_id = Protocol.Id;
            p.m_Data.m_Chat.szFromGameUserName = Protocol.NickName;
        }
        Send(p, callback);
    }
    #endregion


    #region External Data
    public static void DevInfozAllReload(EventHandler callback)
    {
        var p = new MSGCM_Dev_InfozAll_Reload();
        Send(p, callback);
    }

    public static void DevInfoz0Reload(EventHandler callback)
    {
        var p = new MSGCM_Dev_Infoz0_Reload();
        Send(p, callback);
    }

    public static void DevInfoz1Reload(EventHandler callback)
    {
        var p = new MSGCM_Dev_Infoz1_Reload();
        Send(p, callback);
    }

    public static void DevInfoz2Reload(EventHandler callback)
    {
        var p = new MSGCM_Dev_Infoz2_Reload();
        Send(p, callback);
    }
    #endregion


    #region Dev
    // 선물 추가하기
    public static void DevGiftAdd(EventHandler callaback)
    {
        var p = new MSGCM_Dev_Gift_Add();
        Send(p, callaback);
    }
    #endregion


    #region Raid
    public static void RaidInfoList(EventHandler callback)
    {
        MSGCM_Raid_Info_List p = new MSGCM_Raid_Info_List();
        Send(p, callback);
    }

    /// <summary>
    /// 레이드 방 request
    /// </summary>
    /// <param name="roomIdx">레이드진입당시 req의 roomIdx</param>
    /// <param name="callback"></param>
    public static void RaidReqStatus(int roomIdx, EventHandler callback)
    {
        var p = new MSGCM_Raid_REQ_Status();
        p.m_Data.nRaidRoomIdx = roomIdx;
        Send(p, callback);
    }

    /// <summary>
    /// 레이드 보스 공격
    /// </summary>
    /// <param name="roomIdx"></param>
    /// <param name="damage"></param>
    /// <param name="callback"></param>
    public static void RaidDamage(int roomIdx, int damage, EventHandler callback)
    {
        var p = new MSGCM_Raid_Attack();
        p.m_Data.nRaidRoomIdx = roomIdx;    // 진입당시 req의 RaidRoomIdx
        p.m_Data.nDamage = damage;          // 누적 대미지
        Send(p, callback);
    }

    /// <summary>
    /// 레이드 방 입장
    /// </summary>
    /// <param name="infoIdx">레이드 인포 인덱스(req_status에 있음)</param>
    /// <param name="roomIdx">레이드 방 인덱스(req_status에 있음)</param>
    public static void RaidEnter( int infoIdx, int roomIdx, System.Collections.Generic.List<int> usedItems, int buddyPaymentType, string IP, int port, EventHandler callback )
    {
        var p = new MSGCM_Raid_Enter();
        p.m_Data.nRaidInfoIdx = infoIdx;
        p.m_Data.nRaidRoomIdx = roomIdx;

        if ( usedItems != null )
        {
            p.m_Data.nItemIdxz = usedItems;
        }

        p.m_Data.nBuddyPaymentType = buddyPaymentType;

        p.m_Data.szIP = IP;
        p.m_Data.nPort = port;

        Send( p, callback );
    }

    /// <summary>
    /// |GQ CM| 레이드를 시작한다
    /// MSGCM_Raid_Start
    /// </summary>
    /// <param name="raidIdx"></param>
    /// <param name="callback"></param>
    public static void RaidStart(int raidIdx, string url, int port, int broadcast, EventHandler callback)
    {
        var p = new MSGCM_Raid_Start();
        p.m_Data.nRaidInfoIdx = raidIdx;
        p.m_Data.szIP = url;
        p.m_Data.nPort = port;
        p.m_Data.nBroadcast = broadcast;
        Send(p, callback);
    }

    /// <summary>
    /// 죽여주는 보스 몇마린지
    /// </summary>
    /// <param name="raidInfoIdx"></param>
    /// <param name="raidRoomIdx"></param>
    /// <param name="killCount"></param>
    /// <param name="gainGhem"></param>
    /// <param name="bonusGhem"></param>
    /// <param name="bonusExp"></param>
    /// <param name="callback"></param>
    public static void RaidEnd(int raidInfoIdx, int raidRoomIdx, int killCount,
        int gainGhem, float bonusGhem, float bonusExp, bool success, bool isDead, int nBuddyIdx, EventHandler callback)
    {
        var p = new MSGCM_Raid_End();
        p.m_Data.nRaidInfoIdx = raidInfoIdx;
        p.m_Data.nRaidRoomIdx = raidRoomIdx;
        p.m_Data.nKillEnemyPlaneCnt = killCount;
        p.m_Data.bSuccess = success;
        p.m_Data.nGainGhem = gainGhem;
        p.m_Data.fBonusGhem = bonusGhem;
        p.m_Data.fBonusExp = bonusExp;
        p.m_Data.nBuddyIdx = nBuddyIdx;
        p.m_Data.bIsBuddy = nBuddyIdx >= 0;
        p.m_Data.bIsDead = isDead;
        Send(p, callback);
    }

    #endregion

    #region RVR
    public static void RVRInfo( EventHandler callback )
    {
        var p = new MSGCM_RVR_Info();
        Send( p, callback );
    }

    public static void RVRReqStatus( EventHandler callback )
    {
        var p = new MSGCM_RVR_REQ_Status();
        Send( p, callback );
    }

    public static void RVRStart( int RVRNodeIdx, EventHandler callback )
    {
        var p = new MSGCM_RVR_Start();
        p.m_Data.nRVRNodeInfoIdx = RVRNodeIdx;
        Send( p, callback );
    }

    public static void RVREnd( int RVRNodeIdx, EventHandler callback)
    {
        var p = new MSGCM_RVR_End();
        p.m_Data.nRVRNodeInfoIdx = RVRNodeIdx;
        Send( p, callback );
    }
    #endregion

    #region 챌린지 미션

    /// <summary>
    /// 챌린지 미션 정보
    /// </summary>
    /// <param name="callback"></param>
    public static void ChallengeInfo(EventHandler callback)
    {
        MSGCM_ChallengeMission_Info p = new MSGCM_ChallengeMission_Info();
        Send(p, callback);

    }

    /// <summary>
    /// 챌린지 미션 갱신
    /// </summary>
    /// <param name="key"></param>
    /// <param name="stageNum"></param>
    /// <param name="waveNum"></param>
    /// <param name="bestScore"></param>
    /// <param name="scores"></param>
    /// <param name="userCards"></param>
    /// <param name="callback"></param>
    public static void ChallengeUpdate(string key, int stageNum, int waveNum, int bestScore, List<int> scores, List<_ChallengeCard> userCards, EventHandler callback)
    {
        var p = new MSGCM_ChallengeMissionUpdate();
        p.m_Data.m_ChallengeMission.szChallengeInfoKey = key;
        p.m_Data.m_ChallengeMission.nStage = stageNum;
        p.m_Data.m_ChallengeMission.nWave = waveNum;
        p.m_Data.m_ChallengeMission.nBestScore = bestScore;
        p.m_Data.m_ChallengeMission.BestScores = scores;
        p.m_Data.m_ChallengeMission.UsedCards = userCards;
        canSend = true;
        Send(p, callback);

    }

    /// <summary>
    /// 챌린지 미션 (재도전, 무료)
    /// </summary>
    /// <param name="callback"></param>
    public static void ChallengeResetDefault(EventHandler callback)
    {
        var p = new MSGCM_ChallengeMissionReset();
        p.m_Data.bIsCash = false; // 무료
        Send(p, callback);
    }

    /// <summary>
    /// 챌린지 미션 (재도전, 유료)
    /// </summary>
    /// <param name="callback"></param>
    public static void ChallengeResetCash(EventHandler callback)
    {
        var p = new MSGCM_ChallengeMissionReset();
        p.m_Data.bIsCash = true; // 유료
        Send(p, callback);
    }
    #endregion

    #region Team
    /// <summary>
    /// 팀 넘버 변경
    /// </summary>
    /// <param name="teamNum"></param>
    /// <param name="callback"></param>
    public static void ChangeTeamNum(int teamNum, EventHandler callback)
    {
        var p = new MSGCM_Change_TeamNum();
        p.m_Data.nTeamNum = teamNum;
        Send(p, callback);
    }
    #endregion

    #region Gift Box
    /// <summary>
    /// 선물 상자 받기
    /// </summary>
    /// <param name="giftIdx"></param>
    /// <param name="callback"></param>
    public static void GiftTake(int giftIdx, EventHandler callback)
    {
        var p = new MSGCM_Gift_Take();
        p.m_Data.nGiftIdx = giftIdx;
        Send(p, callback);
    }

    /// <summary>
    /// 선물 상자 비우기
    /// </summary>
    /// <param name="giftIdx"></param>
    /// <param name="callback"></param>
    public static void GiftDel(int giftIdx, EventHandler callback)
    {
        var p = new MSGCM_Gift_Del();
        p.m_Data.nGiftIdx = giftIdx;
        Send(p, callback);
    }

    /// <summary>
    /// 선물 상자 모두 받기
    /// </summary>
    /// <param name="callback"></param>
    public static void GiftAllTake(EventHandler callback)
    {
        var p = new MSGCM_All_Gift_Take();
        Send(p, callback);
    }

    /// <summary>
    /// 선물 상자 모두 비우기
    /// </summary>
    /// <param name="callback"></param>
    public static void GiftAllDel(EventHandler callback)
    {
        var p = new MSGCM_All_Gift_Del();
        Send(p, callback);
    }
    public static void GiftSaveOnOff(int giftIdx, bool bSave, EventHandler callback)
    {
        var p = new MSGCM_Gift_Save_On_Off();
        p.m_Data.nGiftIdx = giftIdx;
        p.m_Data.bSave = bSave;
        Send(p, callback);
    }

    #endregion

    #region Achievement
    /// <summary>
    /// 업적 수령
    /// </summary>
    /// <param name="category"></param>
    /// <param name="achievementIdx"></param>
    /// <param name="callback"></param>
    public static void ReqAchievement(int category, int achievementIdx, EventHandler callback)
    {
        var p = new MSGCM_Req_Achievement();
        p.m_Data.nCategory = category;
        p.m_Data.nAchievementIdx = achievementIdx;
        Send(p, callback);
    }

    /// <summary>
    /// 업적 모두 수령
    /// </summary>
    /// <param name="category"></param>
    /// <param name="callback"></param>
    public static void ReqAllAchievement(int category, EventHandler callback)
    {
        var p = new MSGCM_Req_All_Achievement();
        p.m_Data.nCategory = category;
        Send(p, callback);
    }

    /// <summary>
    /// 업적 타이틀 설정
    /// </summary>
    /// <param name="titleIdx"></param>
    /// <param name="callback"></param>
    public static void SetPlayerTitle(int titleIdx, EventHandler callback)
    {
        MSGCM_Set_PlayerTitle p = new MSGCM_Set_PlayerTitle();
        p.m_Data.nPlayerTitleInfoIdx = titleIdx;
        Send(p, callback);
    }
    #endregion

    #region Rank

    /// <summary>
    /// || GQ CM || 새로운 랭킹을 등록한다
    /// </summary>
    /// <param name="key"></param>
    /// <param name="score"></param>
    /// <param name="callback"></param>
    public static void UpdateRank(string key, int score, EventHandler callback)
    {
        var p = new MSGCM_Update_Rank();
        {
            p.m_Data.szKey = key;
            p.m_Data.nMissionType = 3; //챌린지 3 ( 챌린지제외 =0 )
            p.m_Data.nBestScore = score;
        }
        Send(p, callback);
    }

    /// <summary>
    /// || GQ CM || 랭킹 요청
    /// </summary>
    /// <param name="key"></param>
    /// <param name="callback"></param>
    public static void Rank(string key, EventHandler callback)
    {
        var p = new MSGCM_Rank();
        {
            p.m_Data.szKey = key;
            p.m_Data.nMissionType = 3;  //챌린지 mission 3 ( 챌린지제외 = 0 )
        }
        Send(p, callback);
    }
    #endregion

    #region Hangar

    public static void UpdateGirl( int updateType, int girlIdx, int useGhem, bool needCooltime, _Girl girlData, EventHandler callback )
    {
        var p = new MSGCM_Update_Girl();
        p.m_Data.nUpdateType = updateType;
        p.m_Data.nGirlIdx = girlIdx;
        p.m_Data.nUseGhem = useGhem;
        p.m_Data.nNeedCooltime = needCooltime ? 1 : 0;
        if ( girlData.nGirlIdx != girlIdx )
        {
            DebugEx.LogError( "girl Idx mismatch error" );
        }
        girlData.nGirlIdx = girlIdx; // 혹시나
        p.m_Data.GirlData = girlData;
        Send( p, callback );
    }

    public static void PresentGirl( int detailInfozIdx, EventHandler callback )
    {
        var p = new MSGCM_Shop_Buy_Girl_Present();
        p.m_Data.nIdx = detailInfozIdx;

        Send( p, callback );
    }

    #endregion

    #region Explore
    public static void ExploreStart( int missionIdx, int cardInvenIdx, long time, EventHandler callback )
    {
        var p = new MSGCM_Explore_Start();
        p.m_Data.nMissionIdx = missionIdx;
        p.m_Data.m_ExploreMission.nIdx = missionIdx;
        p.m_Data.m_ExploreMission.nUseCardInvenIdx = cardInvenIdx; // 카드 인벤토리 번호
        p.m_Data.m_ExploreMission.nTime = time; // 탐사 시간(기본1800초 + 유료1800)
        Send( p, callback );
    }

    public static void ExploreEnd( int missionIdx, bool quickCash, EventHandler callback )
    {
        var p = new MSGCM_Explore_End();
        p.m_Data.nMissionIdx = missionIdx;
        p.m_Data.bQuickCash = quickCash;
        Send( p, callback );
    }
    #endregion

    #region Achievemnt Count
    // 업적 카운트(이벤트, 일일퀘스트) 정보
    public static void GetAchievementInfo( EventHandler callback )
    {
        MSGCM_GetAchievementInfoz p = new MSGCM_GetAchievementInfoz();
        p.m_Data.nCategory = (int) Tactical_Type.None;
        Send( p, callback );
    }

    // 트리거 팝업 ( 이벤트, 일일퀘스트 통합 상태 메시지 )
    public static void GetTriggerPopupInfo( EventHandler callback )
    {
        MSGCM_Trigger_Popup p = new MSGCM_Trigger_Popup();
        p.m_Data.nSearchType = (int)EventNoticeSearhType.Lastoned;
        Send( p, callback );
    }
    #endregion

    #region GM
    // 특수미션 갖기
    public static void GMGetSpecialMissionInfo( EventHandler callback )
    {
        MSGCM_GM_GetSpecialMissionInfo p = new MSGCM_GM_GetSpecialMissionInfo();
        p.m_Data.nSearchType = 0;
        Send( p, callback );
    }

    // 달력 이벤트
    public static void GMGetLoginEventInfo( EventHandler callback)
    {
        MSGCM_GM_GetLoginEventInfo p = new MSGCM_GM_GetLoginEventInfo();
        p.m_Data.nSearchType = (int)ETimeEventSearchType.Lastoned;
        Send( p, callback );
    }

    // 레이드 정보 업데이트
    public static void GMUpdateRaidInfo( Dictionary<string, _RaidInfo> raidInfo, EventHandler callback )
    {
        var p = new MSGCM_GM_UpdateRaidInfo();
        p.m_Data.RaidInfo = raidInfo;
        Send( p, callback );
    }

    // 레이드 정보 from DB
    public static void GMGetRaidInfo( int searchType, EventHandler callback )
    {
        var p = new MSGCM_GM_GetRaidInfo();
        p.m_Data.nSearchType = searchType;
        Send( p, callback );
    }

    // RVR 정보 업데이트
    public static void GMUpdateRVRInfo( Dictionary<string, _RVRInfo> RVRInfo, EventHandler callback )
    {
        var p = new MSGCM_GM_UpdateRVRInfo();
        p.m_Data.RVRInfo = RVRInfo;
        Send( p, callback );
    }

    // RVR 정보 from DB
    public static void GMGetRVRInfo( int searchType, EventHandler callback )
    {
        var p = new MSGCM_GM_GetRVRInfo();
        p.m_Data.nSearchType = searchType;
        Send( p, callback );
    }
    #endregion

    #region IAP
    public static void BuyIAPAndroid( int iapInfoIdx, int cash, string signature, string receiptData, EventHandler callback )
    {
        var p = new MSGCM_IAP();
        p.m_Data.nReciptType = (int)EInAppReceiptType.Google;
        p.m_Data.szSignature4GoogleString = signature;
        p.m_Data.szTXID = string.Empty;
        p.m_Data.nIAPInfoIdx = iapInfoIdx;
        p.m_Data.nCash = cash;
        p.m_Data.szRecipt = receiptData;
        DebugEx.Log( "===== Send: MSGCM_IAP =====" );
        Send( p, callback );
    }

    public static void BuyIAPIOS( int iapInfoIdx, int cash, string recipt, EventHandler callback )
    {
        MSGCM_IAP p = new MSGCM_IAP();
        p.m_Data.nReciptType = (int)EInAppReceiptType.Apple;
        p.m_Data.nIAPInfoIdx = iapInfoIdx;
        p.m_Data.nCash = cash;
        p.m_Data.szRecipt = recipt;
        Send( p, callback );
    }

    public static void RequestSteamPurchase( int iapInfoIdx, EventHandler callback )
    {
    }

    public static void BuyIAPSteam( int iapInfoIdx, ulong nOrderIdx, EventHandler callback )
    {
        MSGCM_IAP p = new MSGCM_IAP();
        p.m_Data.nReciptType = (int)EInAppReceiptType.Steam_Komoes;
        p.m_Data.nIAPInfoIdx = iapInfoIdx;
        p.m_Data.szRecipt = nOrderIdx.ToString();
        Send( p, callback );
    }

    public static void CheckIAP( int iapInfoIdx, EventHandler callback )
    {
        var p = new MSGCM_Check_IAP();
        p.m_Data.nIAPInfoIdx = iapInfoIdx;

        Send( p, callback );
    }
    #endregion

    #region Dev
    // 클라이언트에서 오류가 발생하면 개발팀으로 메일을 보냅니다.
    public static void DevClientBugReport( string bugReport )
    {
        var p = new MSGCM_Dev_Client_BugReport();
        p.m_Data.szBugReport = bugReport;

#if LA_ASSET
        p.m_Data.szProject = "AS";
#else
        p.m_Data.szProject = "MS";
#endif
        Send( p, ( Protocol r ) => { } );
    }
    #endregion

    #region PVP
    public static void PVPStart( _PVPMission pvpMission, System.Collections.Generic.List<int> useItems, EventHandler callback )
    {
        var p = new MSGCM_PVP_Start();
        p.m_Data.nPVPIdx = 0;
        p.m_Data.m_PVPMission = pvpMission;

        if ( useItems != null )
        {
            p.m_Data.nItemIdxz = useItems;
        }

        Send( p, callback );
    }

    public static void PVPResult( _PVPMission pvpMission, int killBoss, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_PVP_Result();
        p.m_Data.nPVPIdx = 0;
        p.m_Data.m_PVPMission = pvpMission;
        p.m_Data.nKillBossCnt = killBoss;

        Send( p, callback );
    }

    public static void PVPReward( int idx, EventHandler callback )
    {
        var p = new MSGCM_PVP_Reward();
        {
            p.m_Data.nIdx = idx;
            p.m_Data.nPVPIdx = 0;
        }

        Send( p, callback );
    }
    #endregion

    #region SNS
    public static void GetPCInfo( EventHandler callback )
    {
        MSGCM_Get_PCInfo p = new MSGCM_Get_PCInfo();
        Send( p, callback );
    }
    #endregion

    #region Coupon
    public static void UseCoupon( string szCouponNum, EventHandler callback )
    {
        var p = new MSGCM_Use_Coupon();
        p.m_Data.szCouponNum = szCouponNum;
        Send( p, callback );
    }
    #endregion

    #region Secret Card
    public static void UseSecretCard( int nCardIdx, EventHandler callback )
    {
        var p = new MSGCM_UseSecretCard();
        p.m_Data.nCardIdx = nCardIdx;
        Send( p, callback );
    }
    #endregion

    #region Special Mission
    public static void SpecialMissionInfo( EventHandler callback )
    {
        MSGCM_SpecialMissionInfo p = new MSGCM_SpecialMissionInfo();
        Send( p, callback );
    }


    public static void DailyEventQuestList( EventHandler callback )
    {
        MSGCM_DailyEventQuestList p = new MSGCM_DailyEventQuestList();
        Send( p, callback );
    }

    public static void CheckSpecialMission( MissionInfozData missionInfozData, EventHandler callback )
    {
        var p = new MSGCM_CheckSpecialMission();
        p.m_Data.nMissionInfoIdx = missionInfozData.nIdx;
        p.m_Data.nMissionType = missionInfozData.nMissionType;
        p.m_Data.nStageNum = missionInfozData.nStageNum;

        Send( p, callback );
    }
    #endregion

    #region Card Transcend
    public static void CardTranscend( int sourceIdx, System.Collections.Generic.List<int> materialIdxz, EventHandler callback )
    {
        var p = new MSGCM_Card_Transcend();
        p.m_Data.nSourceCardIdx = sourceIdx;
        p.m_Data.nFromIdxz = materialIdxz;  //하단 UI 참조
        Send( p, callback );
    }
    #endregion

    #region Card Piece
    public static void UseCardPiece( int cardPieceIdx, EventHandler callback )
    {
        MSGCM_UseCardPiece p = new MSGCM_UseCardPiece();
        p.m_Data.nCardPieceIdx = cardPieceIdx;
        Send( p, callback );
    }
    #endregion

    #region AD Cross Shock
    public static void AdCrossShock( int numInstall, EventHandler callback )
    {
        var p = new MSGCM_AdCrossShock();
        p.m_Data.nCount = numInstall;
        Send( p, callback );
    }
    #endregion

    #region Operation Base
    public static void UpgradeOperationBase( EventHandler callback )
    {
        MSGCM_UpgradeOperationBase p = new MSGCM_UpgradeOperationBase();
        Send( p, callback );
    }
    public static void OperationBaseReward( bool allTake, int idx, EventHandler callback )
    {
        var p = new MSGCM_OperationBaseReward();
        p.m_Data.bAllTake = allTake;
        p.m_Data.nRewardArrayIdx = idx;
        Send( p, callback );
    }
    public static void GetOperationBase( EventHandler callback )
    {
        MSGCM_GetOperationBase p = new MSGCM_GetOperationBase();
        Send( p, callback );
    }
    #endregion

    #region Card Locking
    public static void CardLocking( int aIdx, bool aLocking, EventHandler callback )
    {
        var p = new MSGCM_CardLocking();
        p.m_Data.nIdx = aIdx;
        p.m_Data.bLocking = aLocking;
        Send( p, callback );
    }
    #endregion

    #region Video
    public static void ViewMovieAD( Video_RewardType nType, int nPoint, int nGhem, NetworkManager.EventHandler callback )
    {
        MSGCM_ViewMovieAD p = new MSGCM_ViewMovieAD();
        {
            p.m_Data.nType = (int)nType;
            p.m_Data.nPoint = nPoint;
            p.m_Data.nGhem = nGhem;
        }
        NetworkManager.Send( p, callback );
    }
    #endregion

    #region Debug
    public static void DebugSend( string chat )
    {
    }
    #endregion

    #region Fleet
    // 함대 생성 신청
    public static void CreateFleet( string szFleetName, int nMarkIdx, int nCountryCode, bool bIsAutoJoinApply, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_Fleet_Make();
        {
            p.m_Data.szFleetName = szFleetName;
            p.m_Data.nMarkIdx = nMarkIdx;
            p.m_Data.nCountryCode = nCountryCode;
            p.m_Data.bIsAutoJoinApply = bIsAutoJoinApply;
        }

        Send( p, callback );
    }
    // 함대 리스트
    public static void RequestFleetList( NetworkManager.EventHandler callback )
    {
        MSGCM_Fleet_List p = new MSGCM_Fleet_List();

        Send( p, callback );
    }
    // 함대 검색
    public static void FleetSearch( string szkeyWord, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_Fleet_Find();
        {
            p.m_Data.szFleetName = szkeyWord;
        }
        Send( p, callback );
    }
    //함대 가입신청
    public static void FleetJoinRequest( int nFleetIdx, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_Fleet_Join();
        {
            p.m_Data.nFleetIdx = nFleetIdx;
        }
        Send( p, callback );
    }
    // 내 함대정보
    public static void GetMyFleetInfo( NetworkManager.EventHandler callback )
    {
        MSGCM_MyFleet_Info p = new MSGCM_MyFleet_Info();
        Send( p, callback );
    }
    // 관계 변경(지휘관 전용)
    public static void FleetAppoint( string szTargetPCInfo_id, int nMemberType, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_Fleet_Appoint();
        {
            p.m_Data.szTargetPCInfo_id = szTargetPCInfo_id;
            p.m_Data.nMemberType = nMemberType;
        }
        Send( p, callback );
    }
    // 공지사항 저장(지휘관 전용)
    public static void SetFleetNotice( string szNotice, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_Fleet_SetNotice();
        {
            p.m_Data.szNotice = szNotice;
        }
        Send( p, callback );
    }
    // 가입신청 수락 거절
    public static void ApplyFleetJoinRequest( string szReqJoinPCInfo_id, bool bIsApply, NetworkManager.EventHandler callback )
    {
        var p = new MSGCM_Fleet_ApplyReqJoin();
        {
            p.m_Data.szReqJoinPCInfo_id = szReqJoinPCInfo_id;
            p.m_Data.bIsApply = bIsApply;
        }
        Send( p, callback );
    }
    // 함대 탈퇴
    public static void FleetLeave( NetworkManager.EventHandler callback )
    {
        MSGCM_Fleet_Leave p = new MSGCM_Fleet_Leave();
        Send( p, callback );
    }
    #endregion
}
