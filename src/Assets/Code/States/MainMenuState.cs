/*
 * Prepares the menu on entry: it loads an ad, applies the share-reward player material when the tw
 * flag is 1, re-enables dragging and showing the player, checks the rate-app dialog and sets the
 * background. Play starts from the player rather than a button. Each frame StateUpdate watches
 * Drag's switchToPlayState flag and, once it is set, clears it and moves to PlayState.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using GooglePlayGames;

namespace Assets.Code.States
{
	/// <summary>
	/// Displays main menu with main buttons.
	/// </summary>
    public class MainMenuState : IStateBase
    {
        private StateManager manager;
        private Drag drag;
        private RateAppScript rateApp;
        private GamesCounter gamesCounter;
        private AdManager adManager; // reference to a ad manager
        private LanguageManager thisLanguageManager; // reference to this language manager
        private BGChanger bgChanger; // reference to a BGChanger script

        public MainMenuState(StateManager managerRef)
        {
            manager = managerRef;
            adManager = GameObject.Find ("AdManager").GetComponent <AdManager> ();
            adManager.LoadAd ();
            // The share button on the results screen sets tw to 1.
            if (PlayerPrefs.GetInt ("tw") == 1) //if should change skin
            {
                GameObject.Find ("Player").GetComponent <Renderer>().material = Resources.Load ("GG2") as Material; // change texture to a skin to twitter
            }
            drag = GameObject.Find ("Player").GetComponent <Drag>();
            // LostState hid the renderer and PlayState's death path turned canDrag off, so both
            // are restored here.
            drag.canDrag = true;
            drag.GetComponent<Renderer> ().enabled = true;
            thisLanguageManager = LanguageManager.Instance;
            rateApp = GameObject.Find ("GameManager").GetComponent <RateAppScript>();
            gamesCounter = GameObject.Find ("GameManager").GetComponent <GamesCounter>();
            rateApp.CheckRateDialog ();
            bgChanger = GameObject.Find ("BackgroundSpace").GetComponent <BGChanger>();
            bgChanger.SetBG ();
            Debug.Log ("Main Menu");
        }
        
        public void StateUpdate ()
        {
            if (drag.switchToPlayState)
            {
                SwitchToPlay ();
            }
        }
        
        public void ShowIt ()
        {
            if (rateApp.showDialog) // show rate app dialog if it is need
            {
                rateApp.ShowRateDialog ();
            }

			// x is -50, so part of the quit button lies left of the layout edge.
			if (GUI.Button (new Rect (-50, 1664, 512, 256), thisLanguageManager.GetTextValue("Quit.Key"))) // exit button
            {
                Application.Quit ();
            }
            if (GUI.Button (new Rect (618, 1664, 512, 256), thisLanguageManager.GetTextValue("HowToPlay.Key"))) // help button
            {
                SwitchToHelp ();
            }
            GUI.DrawTexture (new Rect (150, 400, 800, 400), thisLanguageManager.GetTexture("Help.Key")); // helper picture
        }

        private void SwitchToPlay ()
        {
            // Cleared first, so the next menu visit does not start play at once on a stale flag.
            drag.switchToPlayState = false;
            manager.SwitchState (new PlayState (manager));
        }

        private void SwitchToHelp ()
        {
            manager.SwitchState (new HelpState (manager));
        }
    }
}
