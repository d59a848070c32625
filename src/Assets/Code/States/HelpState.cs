/*
 * A plain screen with only a Back button in the top-left corner that returns to a new main menu
 * state; the per-frame update does nothing.
 */
using UnityEngine;
using Assets.Code.Interfaces;

namespace Assets.Code.States
{
	/// <summary>
	/// "How to play" zero design here.
	/// </summary>
    public class HelpState : IStateBase
    {
        private StateManager manager;
        
        public HelpState (StateManager managerRef)
        {
            manager = managerRef;

			Debug.Log ("bestHELP EVER");
        }
		
		public void StateUpdate ()
		{
        }
        
        public void ShowIt ()
        {
			if (GUI.Button (new Rect (10, 10, 500, 250), "Back"))
            {
                manager.SwitchState (new MainMenuState (manager));
            }
        }
    }
}
