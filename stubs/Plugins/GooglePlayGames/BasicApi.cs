// Stand-in for the games-services plug-in's GooglePlayGames.BasicApi leaderboard types (sign-in and leaderboards service).
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }

    public enum LeaderboardTimeSpan
    {
        Daily = 1,
        Weekly = 2,
        AllTime = 3
    }

    /// <summary>
    /// Unlike the plug-in's class, this keeps only the id and scores: no status, player score,
    /// title or paging tokens.
    /// </summary>
    public class LeaderboardScoreData
    {
        internal LeaderboardScoreData(string id, IScore[] scores)
        {
            Id = id;
            Scores = scores;
        }

        public string Id { get; private set; }

        public IScore[] Scores { get; private set; }
    }
}
