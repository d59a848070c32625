/*
 * Stand-in for the Play Games sign-in service, not the service: it logs the calls and answers that
 * sign-in failed, since no player can sign in here.
 */
using System;
using UnityEngine;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform ();

        public static void Activate ()
        {
            Debug.Log ("Play Games: activate");
        }

        public void Authenticate (Action<bool> callback)
        {
            Debug.Log ("Play Games: sign-in refused");
            callback (false);
        }
    }
}
