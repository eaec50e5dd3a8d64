/*
 * Declares data-source and leaderboard option enums; DataSource starts at 0, while each
 * leaderboard enum starts at 1.
 */
using GooglePlayGames.BasicApi.Multiplayer;
using GooglePlayGames;

namespace GooglePlayGames.BasicApi
{
	public enum DataSource
	{
		ReadCacheOrNetwork = 0,
		ReadNetworkOnly
	}

	public enum LeaderboardCollection
	{
		Public = 1,
		Social
	}

	public enum LeaderboardStart
	{
		TopScores = 1,
		PlayerCentered
	}

	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly,
		AllTime
	}
}
