// Stand-in for the games-services plug-in's GooglePlayGames.PlayGamesPlatform (sign-in and leaderboards service): a local player, scores kept in memory.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        internal const string LocalPlayerId = "local-player";
        internal const string LocalPlayerName = "Player";

        private static PlayGamesPlatform _instance;

        private readonly LocalUser _localUser;
        private bool _authenticated;

        // Best score per user, per leaderboard id; achievement progress per achievement id.
        private readonly Dictionary<string, Dictionary<string, long>> _boards = new Dictionary<string, Dictionary<string, long>>();
        private readonly Dictionary<string, double> _achievements = new Dictionary<string, double>();

        static PlayGamesPlatform()
        {
            // A reset engine starts from a signed-out player with no kept scores; the platform stays active.
            Engine.Resetting += () =>
            {
                if (_instance == null) return;
                _instance._authenticated = false;
                _instance._boards.Clear();
                _instance._achievements.Clear();
            };
        }

        private PlayGamesPlatform()
        {
            _localUser = new LocalUser(this);
        }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (_instance == null) _instance = new PlayGamesPlatform();
                return _instance;
            }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            return Instance;
        }

        public ILocalUser localUser
        {
            get { return _localUser; }
        }

        public bool IsAuthenticated()
        {
            return _authenticated;
        }

        /// <summary>
        /// Sign-in always succeeds at once, with no prompt or service call, unlike the plug-in,
        /// where it can fail or be cancelled.
        /// </summary>
        internal void Authenticate(Action<bool> callback)
        {
            _authenticated = true;
            System.Console.Out.WriteLine("[social] signed in: " + LocalPlayerName + " (" + LocalPlayerId + ")");
            if (callback != null) callback(true);
        }

        /// <summary>
        /// Nothing goes to a service: only the local player's highest score per board is kept in
        /// memory, so a lower report leaves the best in place.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!_authenticated)
            {
                System.Console.Out.WriteLine("[social] score not reported (signed out): " + board + " " + score);
                if (callback != null) callback(false);
                return;
            }

            Dictionary<string, long> scores;
            if (!_boards.TryGetValue(board, out scores))
            {
                scores = new Dictionary<string, long>();
                _boards[board] = scores;
            }

            long best;
            if (!scores.TryGetValue(LocalPlayerId, out best) || score > best) scores[LocalPlayerId] = score;

            System.Console.Out.WriteLine("[social] score reported: " + board + " " + score);
            if (callback != null) callback(true);
        }

        /// <summary>
        /// Unlike the plug-in, which passes progress to the service, this only keeps the highest
        /// value per id in memory.
        /// </summary>
        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (!_authenticated)
            {
                System.Console.Out.WriteLine("[social] achievement not reported (signed out): " + achievementID);
                if (callback != null) callback(false);
                return;
            }

            double old;
            if (!_achievements.TryGetValue(achievementID, out old) || progress > old) _achievements[achievementID] = progress;

            System.Console.Out.WriteLine("[social] achievement progress: " + achievementID + " " + progress.ToString(CultureInfo.InvariantCulture) + "%");
            if (callback != null) callback(true);
        }

        // Only the local player is known to this stand-in; other ids get no profile.
        public void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            var found = new List<IUserProfile>();
            foreach (string id in userIDs)
            {
                if (id == LocalPlayerId) found.Add(new UserProfile(LocalPlayerId, LocalPlayerName));
            }

            if (callback != null) callback(found.ToArray());
        }

        // The kept scores, best first with ranks from 1. Collection and time span are not told apart.
        public void LoadScores(string leaderboardId, LeaderboardStart start, int rowCount, LeaderboardCollection collection,
            LeaderboardTimeSpan timeSpan, Action<LeaderboardScoreData> callback)
        {
            List<Score> ranked = Ranked(leaderboardId);
            int first = 0;
            if (start == LeaderboardStart.PlayerCentered)
            {
                int mine = ranked.FindIndex(s => s.userID == LocalPlayerId);
                // The stub centres the page itself: with 10 scores, the local player at index 7
                // and 4 rows, first = max(0, min(7 - 2, 6)) = 5; with no local score the top rows
                // are returned.
                if (mine >= 0) first = Math.Max(0, Math.Min(mine - rowCount / 2, ranked.Count - rowCount));
            }

            IScore[] page = ranked.Skip(first).Take(Math.Max(0, rowCount)).Cast<IScore>().ToArray();
            if (callback != null) callback(new LeaderboardScoreData(leaderboardId, page));
        }

        /// <summary>
        /// No UI opens, unlike the plug-in; the kept boards are written to the console instead.
        /// </summary>
        public void ShowLeaderboardUI()
        {
            var parts = _boards.Keys.OrderBy(k => k, StringComparer.Ordinal).Select(k => k + " (" + Describe(k) + ")");
            System.Console.Out.WriteLine("[social] leaderboards: " + (_boards.Count == 0 ? "none" : string.Join(", ", parts)));
        }

        public void ShowLeaderboardUI(string leaderboardId)
        {
            System.Console.Out.WriteLine("[social] leaderboard " + leaderboardId + ": " + Describe(leaderboardId));
        }

        public void ShowAchievementsUI()
        {
            var parts = _achievements.OrderBy(a => a.Key, StringComparer.Ordinal).Select(a => a.Key + " " + a.Value.ToString(CultureInfo.InvariantCulture) + "%");
            System.Console.Out.WriteLine("[social] achievements: " + (_achievements.Count == 0 ? "none" : string.Join(", ", parts)));
        }

        private List<Score> Ranked(string leaderboardId)
        {
            var ranked = new List<Score>();
            Dictionary<string, long> scores;
            if (_boards.TryGetValue(leaderboardId, out scores))
            {
                int rank = 0;
                foreach (var entry in scores.OrderByDescending(e => e.Value).ThenBy(e => e.Key, StringComparer.Ordinal))
                {
                    ranked.Add(new Score(leaderboardId, entry.Key, entry.Value, ++rank));
                }
            }

            return ranked;
        }

        private string Describe(string leaderboardId)
        {
            List<Score> ranked = Ranked(leaderboardId);
            if (ranked.Count == 0) return "no scores";
            return string.Join(", ", ranked.Select(s => s.rank + ". " + (s.userID == LocalPlayerId ? LocalPlayerName : s.userID) + " " + s.value));
        }

        private class UserProfile : IUserProfile
        {
            public UserProfile(string id, string userName)
            {
                this.id = id;
                this.userName = userName;
            }

            public string userName { get; private set; }

            public string id { get; private set; }
        }

        // The local player's profile reads as empty until sign-in.
        private class LocalUser : ILocalUser
        {
            private readonly PlayGamesPlatform _platform;

            public LocalUser(PlayGamesPlatform platform)
            {
                _platform = platform;
            }

            public string userName
            {
                get { return _platform._authenticated ? LocalPlayerName : string.Empty; }
            }

            public string id
            {
                get { return _platform._authenticated ? LocalPlayerId : string.Empty; }
            }

            public void Authenticate(Action<bool> callback)
            {
                _platform.Authenticate(callback);
            }
        }

        private class Score : IScore
        {
            public Score(string leaderboardID, string userID, long value, int rank)
            {
                this.leaderboardID = leaderboardID;
                this.userID = userID;
                this.value = value;
                this.rank = rank;
            }

            public string leaderboardID { get; private set; }

            public long value { get; private set; }

            public string userID { get; private set; }

            public int rank { get; private set; }
        }
    }
}
