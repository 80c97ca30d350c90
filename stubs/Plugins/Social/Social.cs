// Stand-in for Unity's UnityEngine.Social (engine): hands every call to the active social platform.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        private static ISocialPlatform _active;

        public static ISocialPlatform Active
        {
            get
            {
                // Unlike Unity, which falls back to a default platform when none was set, this
                // stub throws.
                if (_active == null) throw new InvalidOperationException("No social platform is active.");
                return _active;
            }
            set { _active = value; }
        }

        public static ILocalUser localUser
        {
            get { return Active.localUser; }
        }

        public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback)
        {
            Active.LoadUsers(userIDs, callback);
        }

        public static void ReportScore(long score, string board, Action<bool> callback)
        {
            Active.ReportScore(score, board, callback);
        }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            Active.ReportProgress(achievementID, progress, callback);
        }
    }
}
