/*
 * Shows the results screen after a death: it passes the score to the best-score check, counts the
 * game, fades the music out, and draws score, best score, leaderboard, home and share buttons
 * relative to positions kept in ResultsScript. A random hint may invite sharing the score or
 * following the social page. Pressing those buttons stores a PlayerPrefs flag that hides the hint
 * on later visits, and the share flag also changes the player's material in the main menu. Leaving
 * goes through an ad: the home button asks AdManager to show it, and StateUpdate switches to the
 * main menu only once AdManager's switchState flag is true.
 */
using UnityEngine;
using System;
using GooglePlayGames;
using Assets.Code.Interfaces;

namespace Assets.Code.States
{
	/// <summary>
	/// Calling when player is dead. Results scene.
	/// </summary>
    public class LostState : IStateBase
    {
        private StateManager manager;
		private Drag drag;
		private ResultsScript results;
		private BossScript bosScript;
		private MainScore mainScore;
		private BestScoreScript bestScoreScript;
        private GamesCounter gamesCounter;
        private TwitterShare twitter; // reference to twitter share script
        private AdManager adManager; // reference to ad manager script
        private LanguageManager thisLanguageManager; // reference to a language manager script
        private BGChanger bgChanger; // reference to a BGChanger script
        private AudioScript audioController; // reference to AudioScript script

        private Texture2D border; // texture to a border
        private Texture2D leaderBoards; // texture to a leader boards
        private Texture2D home; // texture to a home button
        private Texture2D twitterTexture; // texture to a twitter button
        private Texture2D tipBorder; // texture to a tip border
        private Texture2D facebook; // texture to a facebook button
        private Texture2D vk; // texture to a VK button

        private string twitterMessage; // twitter message
        private bool showTip; // show a tip
        private string tip; // tip
        private int rnd; // random number
        private bool notShowTipFB; // not to show tip for facebook and vk anymore
        private bool notShowTipTwitter; // not to show tip for twitter anymore

        private GUIStyle tipStyle; // tip GUI style

        /// <summary>
        /// Initialises a new instance of the <see cref="Assets.Code.States.LostState"/> class.
        /// Set References, textures to images.
        /// </summary>
        /// <param name="managerRef">Manager reference.</param>
        public LostState (StateManager managerRef)
        {
            // All references are looked up by object name, so the scene must hold objects named
            // AdManager, Player, GameManager, ScoreCounter and BackgroundSpace carrying these
            // components; GameObject.Find returns null otherwise.
            adManager = GameObject.Find ("AdManager").GetComponent <AdManager> ();
            adManager.LoadBanner ();
            manager = managerRef;
			drag = GameObject.Find ("Player").GetComponent <Drag>();
			results = GameObject.Find ("GameManager").GetComponent <ResultsScript>();
			bosScript = GameObject.Find ("GameManager").GetComponent <BossScript>();
			mainScore = GameObject.Find ("ScoreCounter").GetComponent<MainScore>();
			bestScoreScript = GameObject.Find ("ScoreCounter").GetComponent <BestScoreScript>();
            gamesCounter = GameObject.Find ("GameManager").GetComponent <GamesCounter>();
            twitter = GameObject.Find ("GameManager").GetComponent <TwitterShare>();
            bgChanger = GameObject.Find ("BackgroundSpace").GetComponent <BGChanger>();
            audioController = GameObject.Find ("GameManager").GetComponent <AudioScript>();
            Debug.Log ("LOST");
			GooglePlayGames.PlayGamesPlatform.Activate ();
            // Passes this run's score to the best-score check once, on entering the screen.
            bestScoreScript.CheckBestScore (mainScore.mainScore);
			// Hides the player while results are shown; MainMenuState turns the renderer back on.
			drag.GetComponent<Renderer> ().enabled = false;
            // set the twitter message according to the language
            thisLanguageManager = LanguageManager.Instance;
            // The message is a localized phrase, the score rounded to a whole number by F0, then a
            // second phrase; a score of 42.6 gives 43.
            switch (thisLanguageManager.language)
                {
                    case "en" :
                        twitterMessage = thisLanguageManager.GetTextValue ("IScored.Key") + " " + mainScore.mainScore.ToString ("F0") + " " + thisLanguageManager.GetTextValue ("InLight.Key");
                        break;
                    case "ru" :
                    twitterMessage = thisLanguageManager.GetTextValue ("IScored.Key") + " " + mainScore.mainScore.ToString ("F0") + " " + thisLanguageManager.GetTextValue ("InLight.Key");
                        break;
                    default :
                    twitterMessage = thisLanguageManager.GetTextValue ("IScored.Key") + " " + mainScore.mainScore.ToString ("F0") + " " + thisLanguageManager.GetTextValue ("InLight.Key");
                        break;
                }
            border = Resources.Load ("GUI/results") as Texture2D;
            leaderBoards = Resources.Load ("GUI/leaderBoards") as Texture2D;
            home = Resources.Load ("GUI/homeButton") as Texture2D;
            twitterTexture = Resources.Load ("GUI/twitter") as Texture2D;
            facebook = Resources.Load ("GUI/Share/Facebook") as Texture2D;
            vk = Resources.Load ("GUI/Share/VK") as Texture2D;

			// Above the top edge (-500) and below the 1920 bottom edge (2300) of the layout; every
			// results element is drawn relative to these two values, and results.ShowResults is
			// called every frame from StateUpdate.
			results.position = -500;
			results.buttonPosition = 2300;
            

            tipStyle = new GUIStyle ();
            tipStyle.alignment = TextAnchor.UpperCenter;
            tipStyle.normal.textColor = Color.white;
            tipStyle.font = Resources.Load ("Fonts/TRN") as Font;
            tipStyle.fontSize = 32;

            // Counted once per death, since this constructor runs once each time the results
            // screen is entered.
            gamesCounter.GamesPlayedIncrement();

            // Integer Range excludes the upper bound, so rnd is 0, 1 or 2: 0 shows no hint, 1 the
            // share hint and 2 the social-page hint with its button.
            rnd = UnityEngine.Random.Range (0, 3); // random tip

            // check if player wasn't share anymore
            if (PlayerPrefs.GetInt ("fb") == 0)
            {
                notShowTipFB = false;
            }
            else
            {
                notShowTipFB = true;
            }

            // GetInt returns 0 for a missing key, so both flags stay false until the matching
            // button has been pressed once; they are only read here, so a press takes effect on
            // the next results screen.
            if (PlayerPrefs.GetInt ("tw") == 0)
            {
                notShowTipTwitter = false;
            }
            else
            {
                notShowTipTwitter = true;
            }

           

            if (rnd > 0) // show a tip
            {
                showTip = true;
                tipBorder = Resources.Load ("GUI/Share/Hint") as Texture2D;

                // The hint text is built once per visit from localized pieces separated by blank
                // lines.
                if (rnd == 1) // tip for twitter
                {
                    tip = thisLanguageManager.GetTextValue ("Hint.Key") + "\n \n \n" + thisLanguageManager.GetTextValue ("ShareResultVia.Key") + "\n \n" + thisLanguageManager.GetTextValue ("TwitterToGet.Key") + "\n \n " + thisLanguageManager.GetTextValue ("CoolPlayerSkin.Key");
                }
                else // tip for facebook
                {
                    tip = thisLanguageManager.GetTextValue ("Hint.Key") + "\n \n \n" + thisLanguageManager.GetTextValue ("LikeUsOn.Key") + "\n \n " + thisLanguageManager.GetTextValue ("FacebookToGet.Key") + "\n \n" + thisLanguageManager.GetTextValue ("NewBackgrounds.Key");
                }
            }
        }

        private void StopMusic ()
        {
            // Volume falls by 0.4 per second while above 0.09, and the track pauses once it is
            // under 0.1; from full volume that takes about 2.25 seconds.
            if (manager.audio.volume > 0.09)
            {
                manager.audio.volume -= 0.4f * Time.deltaTime;
            }

            if (manager.audio.volume < 0.1f)
            {
                manager.audio.Pause ();
            }
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        public void StateUpdate ()
        {
            results.ShowResults ();
            // The flag is cleared before switching so it acts only once; SwitchToMainMenu itself
            // only starts the ad.
            if (adManager.switchState)
            {
                adManager.switchState = false;
                manager.SwitchState (new MainMenuState (manager));
            }
            // Runs every frame while results are shown, alongside ShowResults and the music fade.
            bgChanger.RemoveBG ();
            StopMusic ();
        }
        
        /// <summary>
        /// Shows the Results state.
        /// Shows buttons, description and best and score variables.
        /// </summary>
		public void ShowIt ()
		{
            // Each button is a GUI.Button with an empty label, and its icon is drawn later with
            // GUI.Label in a smaller rectangle inside it; IMGUI draws later calls on top, so the
            // icon appears over the button area.
            if (GUI.Button (new Rect (50, results.buttonPosition, 512, 256),string.Empty)) // leaderboards button
            {
                audioController.PlaySound (audioController.click);//sound
                Social.ShowLeaderboardUI ();
            }
            if (GUI.Button (new Rect (284, results.buttonPosition + 300, 512, 256),string.Empty)) // home button
            {
                audioController.PlaySound (audioController.click);//sound
                SwitchToMainMenu ();
            }
            if (GUI.Button (new Rect (508, results.buttonPosition, 512, 256),string.Empty)) // twitter button
            {
                audioController.PlaySound (audioController.click);//sound
                // The tw flag marks a share; the hint check reads it on the next visit, and
                // MainMenuState uses it to swap the player material.
                twitter.Share (twitterMessage);
                PlayerPrefs.SetInt ("tw", 1);
            }

            // Appears only with the social-page hint and only until the fb flag is set; it uses
            // the VK icon for Russian and the Facebook icon otherwise, sitting just above the
            // results panel.
            if (showTip && rnd == 2 && !notShowTipFB) // vk or fb button
            {
                if (thisLanguageManager.language == "ru")
                {
                    if (GUI.Button (new Rect (780, results.position - 130, 128, 128), vk, tipStyle ))
                    {
                        audioController.PlaySound (audioController.click); // sound
                        Application.OpenURL ("http://vk.com/AlnemexStudios");
                        PlayerPrefs.SetInt ("fb", 1);
                    }
                }
                else if (GUI.Button (new Rect (780, results.position - 130, 128, 128), facebook, tipStyle))
                {
                    audioController.PlaySound (audioController.click); // sound
                    Application.OpenURL ("https://www.facebook.com/alnemexstudios");
                    PlayerPrefs.SetInt ("fb", 1);
                }
            }
			// The results panel starts at results.position; the score and best labels sit 230 and
			// 350 units below its top, and the hint border 430 units above it.
			GUI.DrawTexture (new Rect (0, results.position, 1080, 650), border); // border

            if (showTip)
            {
                // The hint shows while either flag is still unset, whichever hint was picked.
                if (!notShowTipTwitter || !notShowTipFB)
                {
                    GUI.DrawTexture (new Rect (240, results.position - 430, 600, 300), tipBorder); // tip border
                }
            }

			GUI.Label (new Rect (0, results.position + 230, 1080, 100), thisLanguageManager.GetTextValue("Score.Key") + ": " + mainScore.mainScore.ToString ("F0")); // make results score text
			GUI.Label (new Rect (0, results.position + 350, 1080, 100), thisLanguageManager.GetTextValue("Best.Key")+ ": " + bestScoreScript.bestScore.ToString()); // make results best text
            GUI.Label (new Rect (188, results.buttonPosition + 60, 256, 128), leaderBoards); // leaderboards button
            GUI.Label (new Rect (424, results.buttonPosition + 360, 256, 128), home); // home button
            GUI.Label (new Rect (653, results.buttonPosition + 70, 256, 128), twitterTexture); // twitter button

            if (showTip)
            {
                if (!notShowTipTwitter || !notShowTipFB)
                {
                    GUI.Label (new Rect (240, results.position -423, 600, 300), tip, tipStyle); // tip
                }
            }
        }

        /// <summary>
        /// Switch to main menu.
        /// </summary>
        private void SwitchToMainMenu ()
        {
            // Clears the boss fields so no boss stage carries over into the next run, then asks
            // for an ad; the state switch itself happens later in StateUpdate.
            adManager.DestroyBanner ();
            bosScript.bossStage = false;
            bosScript.bossInstantiated = false;
            bosScript.bossNumber = 0;
            adManager.ShowAd ();
        }
    }
}
