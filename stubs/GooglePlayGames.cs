// Stand-in for the Google Play Games plug-in (a sign-in service, not rebuilt): signing in always
// succeeds, and reported scores are kept in memory under their board.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi
{
}

namespace GooglePlayGames
{
    public class PlayGamesPlatform : ISocialPlatform, ILocalUser
    {
        public static bool DebugLogEnabled;
        public Dictionary<string, long> Scores = new Dictionary<string, long>();

        public bool authenticated { get; private set; }

        public ILocalUser localUser
        {
            get { return this; }
        }

        public static void Activate()
        {
            Social.Active = new PlayGamesPlatform();
        }

        public void Authenticate(Action<bool> callback)
        {
            authenticated = true;
            callback(true);
        }

        public void ReportScore(long score, string board, Action<bool> callback)
        {
            if (authenticated)
            {
                Scores[board] = score;
            }
            callback(authenticated);
        }

        /// <summary>
        /// Prints the board's last kept score, or 0 if none was reported, where the real plug-in
        /// opens the Google Play Games leaderboard screen.
        /// </summary>
        public void ShowLeaderboardUI(string board)
        {
            long score;
            Scores.TryGetValue(board, out score);
            Debug.Log("Leaderboard " + board + ": " + score);
        }

        public void SignOut()
        {
            authenticated = false;
        }
    }
}
