/*
 * Fills one scroll-list row for a raid participant. Init reads the nickname, leader card, level,
 * damage and entry count from a _RaidFriend and hands them to SetInfo, which writes the labels,
 * the card widget, the leader mark and a medal. Init then sets the row background to yellow when
 * the entry's index equals the current user's index and to white otherwise, so a row reused by the
 * list is always recoloured.
 */
using UnityEngine;

public class RaidFriendItem : cUIScrollListBase
{    
	public PlayingCardItem CardItem;
	public UILabel NickNameLabel;
	public UILabel RankLabel;
    public UILabel ScoreLabel;
    public UILabel PlayNumLabel;	
	public UISprite LeaderMark;    
    public UISprite MedalSprite;
    public UISprite BGSprite;

    private static readonly string MedalSpriteName1 = "ms_icon_medal1";
    private static readonly string MedalSpriteName2 = "ms_icon_medal2";
    private static readonly string MedalSpriteName3 = "ms_icon_medal3";

	public void Init(_RaidFriend raidFriend, bool isLeader, int raidranking)
	{
		string nickName = raidFriend.szNickName;
		int cardIdx		= raidFriend.m_LeaderCard.nPlayerCardInfoIdx;
		int cardExp		= raidFriend.m_LeaderCard.nExp;
		// The friend's level goes into SetInfo's rank parameter, so RankLabel shows this level
		// through the rank format string.
		int level		= raidFriend.m_Data.nLevel;
        int score       = raidFriend.nDamage;
        int playNum     = raidFriend.nEnterCount;
		
		SetInfo(nickName, level, cardIdx, cardExp, score, playNum, isLeader, raidranking);

        if (raidFriend.nIdx == UserData.Instance.Idx)
        {
            BGSprite.color = Color.yellow;
        }
        else
        {
            BGSprite.color = Color.white;
        }
	}

    private void SetInfo(string nickName, int rank, int leaderCardIdx, int leaderCardExp, int score, int playNum, bool isLeader, int raidRanking)
	{       
        PlayingCardInfozData data = GameData.playingCards.GetPlayingCard(leaderCardIdx);
		CardItem.Init(-1, data, leaderCardExp, false);
		NickNameLabel.text = nickName;
		RankLabel.text = string.Format(LanguageData.UIString(LanguageKey.Friend_Rank_Format), rank);
        ScoreLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidFriendItem_Score_Format), score);
        PlayNumLabel.text = string.Format(LanguageData.UIString(LanguageKey.RaidFriendItem_PlayNum_Format), playNum);
        LeaderMark.gameObject.SetActive(isLeader);
        
        // Only rankings 1, 2 and 3 show a medal. Any other value, such as 0 or 4, hides the
        // sprite, which also clears a medal left from an earlier use of the row.
        if (raidRanking == 1)
        {
            MedalSprite.gameObject.SetActive(true);
            MedalSprite.spriteName = MedalSpriteName1;
        }
        else if (raidRanking == 2)
        {
            MedalSprite.gameObject.SetActive(true);
            MedalSprite.spriteName = MedalSpriteName2;
        }
        else if (raidRanking == 3)
        {
            MedalSprite.gameObject.SetActive(true);
            MedalSprite.spriteName = MedalSpriteName3;
        }
        else
        {
            MedalSprite.gameObject.SetActive(false);
        }
	}
}
