// Plain stand-in of the engine's Social API. The default platform is the engine's local one: its user
// signs in at once and scores are kept per leaderboard. `Social.Active` can be replaced by another
// platform (the Play Games stand-in does so when activated).
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        void Authenticate(Action<bool> callback);
        bool authenticated { get; }
    }

    public interface IAchievement
    {
        string id { get; }
        bool completed { get; }
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }
        void ReportScore(long score, string board, Action<bool> callback);
        void LoadAchievements(Action<IAchievement[]> callback);
        void ShowLeaderboardUI();
    }

    public class Local : ISocialPlatform
    {
        sealed class User : ILocalUser
        {
            bool m_authenticated;
            public bool authenticated { get { return m_authenticated; } }
            public void Authenticate(Action<bool> callback) { m_authenticated = true; callback?.Invoke(true); }
        }

        readonly User m_user = new User();
        readonly Dictionary<string, List<long>> m_scores = new Dictionary<string, List<long>>();
        int m_leaderboardShown;

        public ILocalUser localUser { get { return m_user; } }

        // The scores reported to a board, in order, and how often the leaderboard UI was asked for.
        public IReadOnlyList<long> ScoresOf(string board) { List<long> l; return m_scores.TryGetValue(board, out l) ? l : new List<long>(); }
        public int leaderboardShown { get { return m_leaderboardShown; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (!m_user.authenticated)
            {
                Debug.LogWarning("Local user is not authenticated: the score is not reported.");
                callback?.Invoke(false);
                return;
            }
            List<long> l;
            if (!m_scores.TryGetValue(board, out l)) m_scores[board] = l = new List<long>();
            l.Add(score);
            callback?.Invoke(true);
        }

        // No achievement was reported on this platform, so there is none to load.
        public void LoadAchievements(Action<IAchievement[]> callback) { callback?.Invoke(new IAchievement[0]); }

        public void ShowLeaderboardUI() { m_leaderboardShown++; }
    }
}

namespace UnityEngine
{
    public static class Social
    {
        static ISocialPlatform s_active;

        public static ISocialPlatform Active
        {
            get { return s_active ?? (s_active = new Local()); }
            set { s_active = value; }
        }

        public static ILocalUser localUser { get { return Active.localUser; } }
        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
        public static void LoadAchievements(Action<IAchievement[]> callback) { Active.LoadAchievements(callback); }
        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        internal static void Reset() { s_active = null; }
    }
}
