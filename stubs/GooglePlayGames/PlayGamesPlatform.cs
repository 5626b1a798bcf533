// Stand-in for the Google Play Games sign-in service (not the service): it signs in the account
// that the environment variable PLAY_GAMES_ACCOUNT names, and fails without one, as a device with
// no Google account does. It keeps each account's reports and prints them as its screens would.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        private static readonly Dictionary<string, SortedDictionary<string, double>> achievements = new Dictionary<string, SortedDictionary<string, double>>();
        private static readonly Dictionary<string, SortedDictionary<string, long>> leaderboards = new Dictionary<string, SortedDictionary<string, long>>();
        private string account;

        public static PlayGamesPlatform Instance { get; private set; }

        public ILocalUser localUser => this;
        public bool authenticated => account != null;

        /// <summary>
        /// Makes the platform Social.Active for this launch.
        /// </summary>
        public static void Activate()
        {
            if (Social.Active is not PlayGamesPlatform)
                Social.Active = Instance = new PlayGamesPlatform();
        }

        /// <summary>
        /// The answer comes on a later frame, as the service's does.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            var signIn = new GameObject("Play Games sign-in").AddComponent<SignIn>();
            signIn.platform = this;
            signIn.callback = callback;
        }

        public void SignOut() => account = null;

        public void ReportProgress(string achievementID, double progress, Action<bool> callback)
        {
            if (authenticated)
                For(achievements)[achievementID] = progress;
            callback?.Invoke(authenticated);
        }

        /// <summary>
        /// A leaderboard keeps the account's highest score.
        /// </summary>
        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
                For(leaderboards)[board] = Math.Max(score, For(leaderboards).GetValueOrDefault(board));
            callback?.Invoke(authenticated);
        }

        public void ShowAchievementsUI() => Print("Achievements", For(achievements));

        public void ShowLeaderboardUI() => Print("Leaderboards", For(leaderboards));

        private SortedDictionary<string, T> For<T>(Dictionary<string, SortedDictionary<string, T>> reports)
        {
            if (!reports.ContainsKey(account))
                reports[account] = new SortedDictionary<string, T>();
            return reports[account];
        }

        private void Print<T>(string screen, SortedDictionary<string, T> reports)
        {
            Console.WriteLine(screen + " of " + account + ":");
            foreach (var report in reports)
                Console.WriteLine("  " + report.Key + ": " + report.Value);
        }

        private class SignIn : MonoBehaviour
        {
            public PlayGamesPlatform platform;
            public Action<bool> callback;

            void Update()
            {
                Destroy(gameObject);
                var name = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
                platform.account = string.IsNullOrEmpty(name) ? null : name;
                callback(platform.authenticated);
            }
        }
    }
}

// Empty stand-ins of the service's types that the plug-in's interfaces name.
namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes { }

    public class PlayerStats { }
}

namespace GooglePlayGames.Native.PInvoke
{
    public class PlatformConfiguration { }
}

namespace Com.Google.Android.Gms.Common.Api
{
    public class Status { }

    public class GoogleApiClient { }

    public class PendingResult<R> { }
}

namespace Com.Google.Android.Gms.Games.Stats
{
    public class Stats_LoadPlayerStatsResultObject { }
}
