/*
 * Server reply with header id 10401, one above MSGCM_Use_Item's 10400, returning a list of player
 * cards.
 */
using System.Collections.Generic;

public class MSGSM_Use_Item : Protocol
{
    public _MSGHeader MSGHeader = new _MSGHeader(10401);
    public _Data m_Data = new _Data();

    public class _Data : Protocol
    {
        public List<_PlayerCard> Cardz = new List<_PlayerCard>();
    }
}
