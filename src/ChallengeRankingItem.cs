/*
 * Fills one row of the challenge ranking list from a ChallengeRankData, showing rank, nickname,
 * score, and the leader card's girl and plane icons.
 */
using UnityEngine;

public class ChallengeRankingItem : cUIScrollListBase
{
    public UILabel rankLabel;
    public UILabel nickLabel;
    public UILabel scoreLabel;

    public UISprite GirlIcon;
    public UISprite PlaneIcon;

    private static readonly string girlIconSpriteNameFormat = "icon_{0}";
    private static readonly string planeIconSpriteNameFormat = "[{0}]";


    /// <summary>
    /// 랭킹 아이템 정보를 갱신합니다.
    /// </summary>
    private void InitInfo(int rank, string nick, int score, int cardIdx)
    {
        // Atlases are loaded only when not yet set, so they are loaded on first use.
        if (this.GirlIcon.atlas == null)
        {
            this.GirlIcon.atlas = ResourceManager.Instance.LoadAtlas("CardIcon");
        }

        if (this.PlaneIcon.atlas == null)
        {
            this.PlaneIcon.atlas = ResourceManager.Instance.LoadAtlas("ModelsIcon");
        }

        // A rank of 0 or less shows "-".
        if (rank > 0)
        {
            this.rankLabel.text = rank.ToString();
        }
        else
        {
            this.rankLabel.text = "-";
        }

        this.nickLabel.text = nick.ToString();
        this.scoreLabel.text = score.ToString();

        // The leader card index selects the card info whose girl texture and plane index fill the
        // two sprite name formats.
        PlayingCardInfozData cardInfo = GameData.playingCards.GetPlayingCard(cardIdx);

        string texture = cardInfo.szGirlTexture;

        this.GirlIcon.spriteName = string.Format(ChallengeRankingItem.girlIconSpriteNameFormat, texture);
        this.PlaneIcon.spriteName = string.Format(ChallengeRankingItem.planeIconSpriteNameFormat, cardInfo.nPlaneIdx);
    }

    public void InitInfo(ChallengeRankData data)
    {
        this.InitInfo(data.rank, data.nickName, data.score, data.leaderCardIdx);
    }
}

/// <summary>
/// Holder for one ranking row, whose constructor copies its four arguments.
/// </summary>
public class ChallengeRankData
{
    public int rank;
    public string nickName;
    public int score;
    public int leaderCardIdx;

    public ChallengeRankData(int rank, string nickName, int score, int leaderCardIdx)
    {
        this.rank = rank;
        this.nickName = nickName;
        this.score = score;
        this.leaderCardIdx = leaderCardIdx;
    }
}
