using System.Collections.Generic;
using Newtonsoft.Json;

/**
 * @brief 서버에 자원 버전 정보를 요청 함
 * 완료
 */
public class MSGCM_Version : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.CM_Version);
    public _Null m_Data = new _Null();

    public override Protocol ResponseProtocol()
    {
        return new MSGSM_Version();
    }
}

/**
 * @brief 서버에 자원 버전 정보를 인식
 * 완료
 */
public class MSGSM_Version : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Version);
    public _Data m_Data = new _Data();

    #region Protocol_Data

    /// <summary>
    /// Global version record; nKind tells a global entry (0) apart from an asset entry (1).
    /// </summary>
    public class _GlobalData : Protocol
    {
        public int nIdx;            //  몇 번 째 글로벌 버전인지
        /// <summary>
        /// Defaults to 1 when the server omits the field.
        /// </summary>
        public int nMajorVersion = 1;     //  코드 Major Version
        public int nMinorVersion = 1;     //  코드 Minor Version
        public int nDevMode = 1;     //  개발자 모드
        public int nInfozVersion;     //  인포 자원 버전
        public int nKind;     //  글로벌인지 (0), 자원인지 (1)
        public int nMaxLevel;     //  자원 최대 레벨
        public int nMaxRank;     //  자원 최대 등급
    }

    public class _AssetBundleData : Protocol
    {
        public int nIdx;     //  몇 번째 AssetBundle인지
        public int nVersion;     //  AssetBundle 버전
        public string szName = string.Empty;     //  AssetBundle 이름
    }

    public class _Data : Protocol
    {
        public _GlobalData GlobalData = new _GlobalData();
        /// <summary>
        /// AssetBundle versions keyed by string; each entry also carries its own name and index.
        /// </summary>
        public Dictionary<string, _AssetBundleData> AssetBundleData = new Dictionary<string, _AssetBundleData>();
    }
    #endregion
};
