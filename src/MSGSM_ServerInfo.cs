/*
 * Handles the server list reply: after base processing, PostProcess keeps only entries whose name
 * contains ServerKey.serverKey and whose KeepAlive is recent enough against nServerTime. It logs
 * each key-matching entry as good or down and passes the survivors to
 * NetworkManager.Instance.UpdateServerInfoz. Entries whose name lacks the key are dropped with no
 * log line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json;

/**
 * @brief 서버 정보를 할당 함
 * 완료
 */
public class MSGSM_ServerInfo : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(MSG.SM_ServerInfo);
    public _Data m_Data = new _Data();

    public override void PostProcess(IDictionary dic)
    {
        // Base processing runs before the filter below reads m_Data.
        base.PostProcess(dic);

        List<_ServerInfo> validServerInfoz = new List<_ServerInfo>();
        for (int i = 0; i < m_Data.ServerList.Count; i++)
        {
            _ServerInfo svrInfo = m_Data.ServerList[i];

            // Age of the server's last refresh: nServerTime 1000 and KeepAlive 990 give 10, kept
            // only if 10 is below validServerTimeGap; a KeepAlive after nServerTime gives a
            // negative age, which passes.
            long nDiff = m_Data.nServerTime - svrInfo.KeepAlive;

            if (svrInfo.szServerName.Contains(ServerKey.serverKey))
            {
                if (nDiff < GlobalVariables.validServerTimeGap)
                {
                    validServerInfoz.Add(svrInfo);

                    DebugEx.LogWarning("<color=#ffffff>Server GOOD: [SERVER] " + svrInfo.szServerName + " [URL] " + svrInfo.GetURL() + " [IP] " + svrInfo.GetIP() + " [Port] " + svrInfo.nPort.ToString() + "</color>");
                    DebugEx.LogWarning("<color=#ffffff>nServerTime = " + m_Data.nServerTime.ToString() + " , KeepAlive = " + svrInfo.KeepAlive.ToString() + " , Diff = " + nDiff.ToString() + "</color>");
                }
                else
                {
                    DebugEx.LogWarning("<color=#00ff00>Server Down: [SERVER] " + svrInfo.szServerName + " [URL] " + svrInfo.GetURL() + " [IP] " + svrInfo.GetIP() + " [Port] " + svrInfo.nPort.ToString() + "</color>");
                    DebugEx.LogWarning("<color=#ff00ff>nServerTime = " + m_Data.nServerTime.ToString() + " , KeepAlive = " + svrInfo.KeepAlive.ToString() + " , Diff = " + nDiff.ToString() + "</color>");
                }
            }
        }

        // Runs even when nothing passed, so an empty list can reach UpdateServerInfoz; kept
        // entries stay in ServerList order.
        NetworkManager.Instance.UpdateServerInfoz(validServerInfoz);
    }

    #region Protocol_Data
    public class _Data : Protocol
    {
        public long nServerTime = 0;
        public List<_ServerInfo> ServerList = new List<_ServerInfo>();      // 전체 서버 정보
    }
    #endregion
};
