/*
 * The contract of every screen that StateManager runs: a per-frame update and the GUI drawing.
 */
namespace Assets.Code.Interfaces
{
    public interface IStateBase
    {
        void StateUpdate (); // called from StateManager.Update
        void ShowIt (); // called from StateManager.OnGUI
    }
}
