/*
 * Runs one round. On entry it spawns the first obstacle pair and starts one of three music tracks
 * chosen at random. Each frame it fades the music in, moves obstacles until ObstacleController
 * reports its stage done, and then runs the boss steps. When Drag flags a death, the player's
 * flags and position are reset, scene 0 is reloaded and the results state takes over.
 */
using UnityEngine;
using System;
using Assets.Code.Interfaces;

namespace Assets.Code.States
{
	/// <summary>
	/// Main state where all magic is happens.
	/// </summary>
    public class PlayState : IStateBase
    {
        private StateManager manager; // reference to State manager script
		private Drag drag; // reference to Drag script
        private ObstacleController obstacle; // reference to ObstacleController script
        private BossScript bossScript; // reference to BossScript script
        private BGChanger bgChanger; // reference to a BGChanger script
        private MainScore mainScore; // reference to a MainScore script
        private GUIStyle scoreStyle; // GUI score style
        
        public PlayState (StateManager managerRef)
        {
            manager = managerRef;
			drag = GameObject.Find ("Player").GetComponent <Drag>();
            obstacle = GameObject.Find ("ObstaclePrefab").GetComponent <ObstacleController>();
            bossScript = GameObject.Find ("GameManager").GetComponent <BossScript>();
            mainScore = GameObject.Find ("ScoreCounter").GetComponent <MainScore>();
            bgChanger = GameObject.Find ("BackgroundSpace").GetComponent <BGChanger>();
            obstacle.CreateObstacles(); // create first pair

            scoreStyle = new GUIStyle ();
            scoreStyle.alignment = TextAnchor.MiddleCenter;
            scoreStyle.fontSize = 100;
            scoreStyle.normal.textColor = Color.white;
            Debug.Log ("PLAYSTATE");
            // Integer Range(1, 4) yields 1, 2 or 3, so the clip is loaded from Audio/1, Audio/2 or
            // Audio/3.
            manager.audio.clip = Resources.Load ("Audio/" + UnityEngine.Random.Range(1, 4)) as AudioClip; // change track to another
            manager.audio.Play ();// play a track
        }

        private void PlayMusic ()
        {
            // Volume rises by 0.3 per second up to 1; from the 0.1 level where LostState pauses
            // the same source, full volume returns after about 3 seconds.
            if (manager.audio.volume < 1f)
            {
                manager.audio.volume += 0.3f * Time.deltaTime;
            }
        }

        /// <summary>
        /// Update this instance.
        /// </summary>
        public void StateUpdate ()
        {
            PlayMusic ();
            if (!obstacle.stageDone)
            {
				obstacle.MoveObstacles ();
            }else
            {
                // Create, move and finish are all called every frame once the obstacle stage is
                // done.
                bossScript.CreateBoss();
                bossScript.MoveBoss ();
                bossScript.FinishBoss();
            }
			if (drag.switchToLostState)
			{
				SwitchToLostState ();
			}
        }
        
        public void ShowIt ()
        {
            GUI.Label (new Rect (0, 100, 1080, 150), mainScore.mainScore.ToString ("F0"), scoreStyle); // draw score
        }

        private void SwitchToLostState ()
        {
			drag.switchToLostState = false;
            drag.canDrag = false;
            drag.dragging = false;
            drag.isDead = false;
			GameObject.Find ("Player").transform.position = Vector3.zero;
			// Reloading scene 0 resets the scene objects, while the StateManager survives through
			// DontDestroyOnLoad and goes on running the new LostState.
			Application.LoadLevel (0);
            manager.SwitchState(new LostState(manager));
        }
    }
}
