/*
 * Stand-in for the leaderboard service behind Unity's Social API, not the service: it only logs
 * what it is given, and no score is accepted, since no player can sign in here.
 */
using System;

namespace UnityEngine
{
    public static class Social
    {
        public static void ReportScore (long score, string board, Action<bool> callback)
        {
            Debug.Log ("Leaderboard: report " + score + " to " + board);
            callback (false);
        }

        public static void ShowLeaderboardUI ()
        {
            Debug.Log ("Leaderboard: show");
        }
    }
}
