/*
 * Wraps Google Play Games sign-in, leaderboards and achievements behind static methods. The static
 * constructor activates the Play Games platform on first use of any member, so the Social calls
 * that follow route through it. GetPlayerScores chains two asynchronous loads, scores and then
 * user profiles, and pairs them before calling back.
 */
using UnityEngine.SocialPlatforms;

public class GooglePlayHelper
{
    /// <summary>
    /// Pairs one leaderboard entry with the profile loaded for its user id.
    /// </summary>
    public class PlayerScore
    {
        public PlayerScore(IUserProfile user, IScore score)
        {
            User = user;
            Score = score;
        }

        public IUserProfile User { get; private set; }

        public IScore Score { get; private set; }
    }

    static GooglePlayHelper()
    {
        Initialize();
    }

    public static string MyId
    {
        get
        {
            return UnityEngine.Social.localUser.id;
        }
    }

    public static bool IsAuthenticated
    {
        get
        {
            return GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
        }
    }

    static void Initialize()
    {
        GooglePlayGames.PlayGamesPlatform.Activate();
    }

    public static void PostScore(string leaderboardId, int score, System.Action<bool> callback = null)
    {
        UnityEngine.Social.ReportScore(score, leaderboardId, success =>
        {
            if (callback != null) callback(success);
        });
    }

    public static void Login(System.Action<bool> callback = null)
    {
        UnityEngine.Social.localUser.Authenticate((bool complete) =>
        {
            if (callback != null) callback(complete);
        });
    }

    public static void ShowLeaderboard(string leaderboardId)
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
    }

    public static void ShowLeaderboard()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI();
    }

    public static void ShowAchievement()
    {
        GooglePlayGames.PlayGamesPlatform.Instance.ShowAchievementsUI();
    }

    public static void ReportAchievement(string achievementId, float progress = 100)
    {
        // Progress is a percentage, so the default 100 reports the achievement as complete; the
        // success result is discarded.
        UnityEngine.Social.ReportProgress(achievementId, progress, success => { });
    }

    public static void GetPlayerScores(string leaderboardId, int rowCount,
        System.Action<string, System.Collections.Generic.List<PlayerScore>> callback)
    {
        // Loads up to rowCount public weekly scores positioned around the signed-in player.
        GooglePlayGames.PlayGamesPlatform.Instance.LoadScores(leaderboardId, GooglePlayGames.BasicApi.LeaderboardStart.PlayerCentered, rowCount,
                GooglePlayGames.BasicApi.LeaderboardCollection.Public, GooglePlayGames.BasicApi.LeaderboardTimeSpan.Weekly,
            (GooglePlayGames.BasicApi.LeaderboardScoreData data) =>
            {
                var users = new System.Collections.Generic.List<string>();
                foreach (var s in data.Scores)
                    users.Add(s.userID);

                // Profiles arrive in one batch, so each score is matched back to its profile by
                // id.
                UnityEngine.Social.LoadUsers(users.ToArray(), profiles =>
                {
                    var playerScores = new System.Collections.Generic.List<PlayerScore>();
                    foreach (var s in data.Scores)
                    {
                        var p = FindUser(profiles, s.userID);
                        // Scores whose profile did not load are dropped, so the list can be
                        // shorter than the scores returned, while the order of data.Scores is
                        // kept.
                        if (p != null)
                            playerScores.Add(new PlayerScore(p, s));
                    }

                    if (callback != null) callback(data.Id, playerScores);
                });
            });
    }

    /// <summary>
    /// Linear search returning the first profile with a matching id, or null when none matches.
    /// </summary>
    static IUserProfile FindUser(IUserProfile[] users, string userId)
    {
        for (int i = 0; i < users.Length; i++)
        {
            IUserProfile u = users[i];
            if (u.id == userId) return u;
        }

        return null;
    }
}
