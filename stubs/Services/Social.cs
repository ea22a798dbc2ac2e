// Stand-in for the platform's sign-in and leaderboard service (UnityEngine.Social and
// UnityEngine.SocialPlatforms): not rebuilt. A local player signs in at once; scores and
// achievement progress are kept as reported, and showing the leaderboard is recorded.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
    public static class Social
    {
        static readonly Platform platform = new Platform();
        public static ILocalUser localUser { get { return platform; } }
        public static ISocialPlatform Active { get { return platform; } }
        internal static void Reset() { platform.scores.Clear(); platform.progress.Clear(); platform.shown = 0; }
    }
}

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        void ReportScore(long score, string board, Action<bool> callback);
        void ReportProgress(string achievementID, double progress, Action<bool> callback);
        void ShowLeaderboardUI();
    }

    public sealed class Platform : ILocalUser, ISocialPlatform
    {
        /// <summary>Every score reported, by leaderboard id.</summary>
        public readonly List<KeyValuePair<string, long>> scores = new List<KeyValuePair<string, long>>();
        /// <summary>Every achievement progress reported.</summary>
        public readonly List<KeyValuePair<string, double>> progress = new List<KeyValuePair<string, double>>();
        /// <summary>How often the leaderboard was shown.</summary>
        public int shown;

        public void Authenticate(Action<bool> callback) { callback(true); }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            scores.Add(new KeyValuePair<string, long>(board, score));
            if (callback != null) callback(true);
        }

        public void ReportProgress(string achievementID, double value, Action<bool> callback)
        {
            progress.Add(new KeyValuePair<string, double>(achievementID, value));
            if (callback != null) callback(true);
        }

        public void ShowLeaderboardUI() { shown++; }
    }
}
