// Stand-in for the sign-in and achievement services (UnityEngine.Social, the SocialPlatforms
// interfaces and GameCenterPlatform). The services themselves are not rebuilt: nobody is ever
// signed in, so Authenticate answers false, and ReportProgress and ResetAllAchievements keep what
// they were sent and answer false, as a service does for a player who is not signed in.
using System;
using System.Collections.Generic;

namespace UnityEngine.SocialPlatforms
{
    public interface IUserProfile
    {
        string userName { get; }
        string id { get; }
    }

    public interface ILocalUser : IUserProfile
    {
        void Authenticate(Action<bool> callback);
        bool underage { get; }
    }
}

namespace UnityEngine.SocialPlatforms.GameCenter
{
    public class GameCenterPlatform
    {
        public static bool showsCompletionBanner;

        public static void ShowDefaultAchievementCompletionBanner(bool value) => showsCompletionBanner = value;

        public static void ResetAllAchievements(Action<bool> callback)
        {
            Social.resetRequests++;
            callback(false);
        }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        class NobodySignedIn : SocialPlatforms.ILocalUser
        {
            public string userName => "";
            public string id => "0";
            public bool underage => false;
            public void Authenticate(Action<bool> callback) => callback(false);
        }

        // What the game has sent, for the host to read.
        public static readonly List<(string id, double progress)> reported = new List<(string, double)>();
        public static int resetRequests;

        public static SocialPlatforms.ILocalUser localUser { get; } = new NobodySignedIn();

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            reported.Add((achievementID, progress));
            callback(false);
        }
    }
}
