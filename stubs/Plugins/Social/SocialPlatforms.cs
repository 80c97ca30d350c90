// Stand-in for Unity's UnityEngine.SocialPlatforms interfaces (engine): the shapes a social platform hands out.
using System;

namespace UnityEngine.SocialPlatforms
{
    /// <summary>
    /// Unity's profile also has friend state, online state and an image; only name and id are kept
    /// here.
    /// </summary>
    public interface IUserProfile
    {
        string userName { get; }

        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
    }

    public interface IScore
    {
        string leaderboardID { get; }

        long value { get; }

        string userID { get; }

        int rank { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback);

        void ReportScore(long score, string board, Action<bool> callback);

        void ReportProgress(string achievementID, double progress, Action<bool> callback);
    }
}
