// Stand-in for the Google Play Games plug-in: PlayGamesPlatform (Activate makes it Social.Active;
// its user signs in on a later frame and answers true; scores are kept per leaderboard), the
// BasicApi.Multiplayer namespace GameState imports, and the Java binding's Result interface that
// Stats_LoadPlayerStatsResult extends. No Play services here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform
    {
        static PlayGamesPlatform instance;
        public static bool DebugLogEnabled;

        public static PlayGamesPlatform Instance
        {
            get { return instance ?? (instance = new PlayGamesPlatform()); }
        }

        public static PlayGamesPlatform Activate()
        {
            Social.Active = Instance;
            Log("activated as the social platform");
            return Instance;
        }

        sealed class User : ILocalUser
        {
            public bool authenticated { get { return SdkHost.Get<PlayGamesAccount>().signedIn; } }

            public void Authenticate(Action<bool> callback)
            {
                Log("signing in");
                SdkHost.Later(() =>
                {
                    SdkHost.Get<PlayGamesAccount>().signedIn = true;
                    Log("signed in");
                    callback?.Invoke(true);
                });
            }
        }

        readonly User user = new User();
        public ILocalUser localUser { get { return user; } }

        // The scores reported to a board, in order, and how often the leaderboard UI was shown.
        public IReadOnlyList<long> ScoresOf(string board)
        {
            List<long> l;
            return SdkHost.Get<PlayGamesAccount>().scores.TryGetValue(board, out l) ? l : new List<long>();
        }
        public int leaderboardShown { get { return SdkHost.Get<PlayGamesAccount>().leaderboardShown; } }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            PlayGamesAccount account = SdkHost.Get<PlayGamesAccount>();
            if (!account.signedIn)
            {
                Log("not signed in: score " + score + " for " + board + " not reported");
                SdkHost.Later(() => callback?.Invoke(false));
                return;
            }
            List<long> l;
            if (!account.scores.TryGetValue(board, out l)) account.scores[board] = l = new List<long>();
            l.Add(score);
            Log("score " + score + " reported to " + board);
            SdkHost.Later(() => callback?.Invoke(true));
        }

        // No achievement was unlocked through this platform, so there is none to load.
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            SdkHost.Later(() => callback?.Invoke(new IAchievement[0]));
        }

        public void ShowLeaderboardUI()
        {
            PlayGamesAccount account = SdkHost.Get<PlayGamesAccount>();
            if (!account.signedIn) { Log("not signed in: no leaderboard UI"); return; }
            account.leaderboardShown++;
            Log("leaderboard UI shown");
        }

        static void Log(string message)
        {
            if (DebugLogEnabled) Debug.Log("PlayGames: " + message);
        }
    }

    // The player's Play Games session on the device: reset with the stand-in.
    internal sealed class PlayGamesAccount : MonoBehaviour
    {
        internal bool signedIn;
        internal readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
        internal int leaderboardShown;
    }
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
    // GameState imports this namespace but uses none of its types.
    internal static class NamespaceMarker { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    // A Play services call's result (the Java binding's interface); nothing here implements it.
    public interface Result { }
}
