/*
 * An empty screen whose only control, a Back button in the top-left corner, replaces it with a
 * fresh main menu state; nothing happens per frame.
 */
using UnityEngine;
using Assets.Code.Interfaces;

namespace Assets.Code.States
{
	/// <summary>
	/// Ad placeholder screen with a back button.
	/// </summary>
    public class AdState : IStateBase
    {
        private StateManager manager; // reference to a State Manager
        
        public AdState (StateManager managerRef)
        {
            manager = managerRef;

			Debug.Log ("bestHELP EVER");
        }
		
		public void StateUpdate ()
		{
        }
        
        public void ShowIt ()
        {
			// The rectangle is in the 1080 by 1920 layout space that StateManager scales.
			if (GUI.Button (new Rect (10, 10 ,500 ,250), "Back"))
            {
                manager.SwitchState (new MainMenuState (manager));
            }
        }
    }
}
