/*
 * Shows the logo full-screen while signing the player in to Google Play Games. It moves to the
 * main menu either when sign-in succeeds or once three seconds of level time have passed.
 */
using UnityEngine;
using Assets.Code.Interfaces;

namespace Assets.Code.States
{
	/// <summary>
	/// Shows the logo.
	/// </summary>
    public class BeginState : IStateBase
    {
        private StateManager manager;
        private Texture2D logo; // logo texture
        private bool gotoMainMenu; // switch to main state
        private float currTime; // current time
        private float logoScreenTime; // logo showing time
        
        public BeginState (StateManager managerRef)
        {
            manager = managerRef;
            Debug.Log ("BEGIN STATE");
            logo = Resources.Load ("alnemexLogo") as Texture2D; // set logo
            logoScreenTime = 3f; // set logo show time
            // Start time for the logo timer; timeSinceLevelLoad restarts from zero when a scene
            // loads.
            currTime = Time.timeSinceLevelLoad; // get current time
            GooglePlayGames.PlayGamesPlatform.Activate(); // activate google play
			// On success the callback switches at once, unless the timer has already; on failure it
			// only logs, and the timer in StateUpdate still leads to the menu.
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate( (bool success) => { // authenticate user in the google play services
                if (success)
                {
					Debug.Log ("Authorization: " + success);
					if (!gotoMainMenu) // the logo timer has not moved to the menu yet
					{
						SwitchToMainMenu ();
					}
                }
                else
                {
					Debug.Log ("Authorization: " + success);
                }
            });
        }
        
        public void StateUpdate ()
        {
            // For example, with currTime at 0.5 the switch happens on the first frame after 3.5
            // seconds of level time.
            if (Time.timeSinceLevelLoad - currTime > logoScreenTime) // if logo time has passed
            {
				gotoMainMenu = true;
				SwitchToMainMenu ();
            }
        }
        
        public void ShowIt ()
        {
            GUI.DrawTexture (new Rect (0, 0, 1080, 1920), logo); // draw logo
        }

        public void SwitchToMainMenu ()
        {
            manager.SwitchState (new MainMenuState (manager)); // switch program to the main menu
        }
    }
}
