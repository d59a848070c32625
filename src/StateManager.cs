/*
 * Runs the game's screen flow as a single persistent object that holds the current IStateBase and
 * forwards Unity's frame callbacks to it. Awake keeps one instance across scene loads and picks
 * the interface language and font. Start creates the first state and the layout scale. Each frame,
 * Update calls the state's StateUpdate and OnGUI calls its ShowIt under a scaled GUI matrix.
 * States replace themselves by calling SwitchState with a new state built around this manager.
 */
using UnityEngine;
using Assets.Code.Interfaces;
using Assets.Code.States;

/// <summary>
/// Manages game states and include main variable for this game.
/// </summary>
public class StateManager : MonoBehaviour
{
	private IStateBase activeState;
	private static StateManager instanceRef; // reference to this script

	// for resolution scaling
	private float native_width = 1080; // original width
	/// <summary>
	/// Every state lays out its GUI in this fixed 1080 by 1920 space, and OnGUI scales it to the
	/// real screen.
	/// </summary>
	private float native_height = 1920; // original height
	private float actualWidth; // actual current width
	private float actualHeight; // actual current height

	private float resolution_ratio_x; // ratio
	private float resolution_ratio_y;

    private GUISkin gameSkin; // game skin

    private LanguageManager thisLanguageManager; // reference to this language manager

    private void Awake ()
    {
        // The first instance survives scene reloads, which PlayState triggers when the player
        // dies, so the current state is kept; any later copy is destroyed.
        if (instanceRef == null)
        {
            instanceRef = this;
            DontDestroyOnLoad (gameObject);
        }
        else
        {
            DestroyImmediate (gameObject);
        }

        gameSkin = Resources.Load ("gameSkin") as GUISkin; // get the skin
        thisLanguageManager = LanguageManager.Instance; // get language manager
        string defaultLanguage = thisLanguageManager.GetSystemLanguage (); // get system language

        if (thisLanguageManager.IsLanguageSupported (defaultLanguage)) // check if it is supported
        {
            thisLanguageManager.ChangeLanguage (defaultLanguage); // change the language
        }

        // Russian text gets a different font and a smaller label size; the button font size is
        // only set for other languages.
        if (thisLanguageManager.language == "ru") // set a fonts
        {
            gameSkin.font = Resources.Load ("Fonts/TRN") as Font;
            gameSkin.label.fontSize = 40;
        }
        else
        {
            gameSkin.font = Resources.Load ("Fonts/Tr2n") as Font;
            gameSkin.button.fontSize = 72;
            gameSkin.label.fontSize = 72;
        }
    }

	/// <summary>
	/// Initialising game objects and variables.
	/// </summary>
	private void Start ()
    {
        activeState = new BeginState(this); // get the state program's state

		actualWidth = Screen.width; // current resolution width
		actualHeight = Screen.height; // current resolution height
		// Computed once here; for example a 720 by 1280 screen gives 0.667 on both axes, so a
		// 1080-wide rectangle fills 720 pixels.
		resolution_ratio_x = actualWidth / native_width; // get ratio
		resolution_ratio_y = actualHeight / native_height;
    }

	/// <summary>
	/// Updates every frame and uses for updating current state.
	/// </summary>
	private void Update()
	{
        // activeState stays null until Start has run.
        if (activeState != null)
        {
            activeState.StateUpdate(); // update the program's state
        }
	}

	/// <summary>
	/// Uses for drawing (GUI here).
	/// </summary>
	private void OnGUI()
	{
        GUI.skin = gameSkin; //  set a skin
        GUI.matrix = Matrix4x4.TRS(new Vector3 (0, 0, 0), Quaternion.identity, new Vector3 (resolution_ratio_x, resolution_ratio_y, 1));


        if (activeState != null)
        {
            activeState.ShowIt(); // show the program's state
        }
	}

    /// <summary>
    /// Switches the state.
    /// </summary>
    /// <param name="newState">New state.</param>
    public void SwitchState(IStateBase newState)
    {
        activeState = newState; // change the state
    }
}
