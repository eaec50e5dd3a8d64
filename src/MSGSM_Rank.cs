/*
 * Reply to MSGCM_Rank with the caller's score, a string-keyed dictionary of _Rank rows, and the
 * caller's rank.
 */
using System.Collections.Generic;

public class MSGSM_Rank : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_Rank);
    public _Data m_Data = new _Data();

    #region Protocol_Data
    public class _Data : Protocol
    {
        public int nMyScore = 0;

        //  nIdx를 Key로 가지는 리스트
        public Dictionary<string, _Rank> m_Rank = new Dictionary<string, _Rank>();

        /// <summary>
        /// Defaults to -1, which differs from any rank of 0 or above.
        /// </summary>
        public int nMyRank = -1;
    }
    #endregion
}
