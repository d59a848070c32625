/*
 * Asks for an app rating after a set number of games. CheckRateDialog shows the dialog only when
 * the games count equals the threshold exactly, loading its textures, style and language first.
 * ShowRateDialog draws it with immediate-mode GUI, so it belongs in an OnGUI pass and needs
 * LoadResources to have run. Every button hides the dialog, and Later and No also move the
 * threshold.
 */
using UnityEngine;

public class RateAppScript : MonoBehaviour
{
    private GamesCounter gamesCounter;
    public int gamesPlayedToShowDialog = 30;
    public bool showDialog;

    private Texture2D button;
    private Texture2D buttonActive;
    private Texture2D border;

    private GUIStyle rateStyle;

    private LanguageManager thisLanguageManager;


    public void CheckRateDialog()
    {
        gamesCounter = GameObject.Find("GameManager").GetComponent<GamesCounter>();
        // Exact match: with a threshold of 30 the dialog shows at 30, and a count past 30 no
        // longer triggers it.
        if (gamesCounter.gamesPlayed == gamesPlayedToShowDialog)
        {
            LoadResources();
            showDialog = true;
        }
    }

    private void LoadResources()
    {
        button = Resources.Load("GUI/RateApp/BTN") as Texture2D;
        buttonActive = Resources.Load("GUI/RateApp/BTNPRS") as Texture2D;
        border = Resources.Load("GUI/RateApp/Ramka2") as Texture2D;
        rateStyle = new GUIStyle();
        rateStyle.normal.background = button;
        rateStyle.active.background = buttonActive;
        rateStyle.normal.textColor = Color.white;
        rateStyle.alignment = TextAnchor.MiddleCenter;
        thisLanguageManager = LanguageManager.Instance;
        // Russian text gets the smaller font size.
        if (thisLanguageManager.language == "ru")
        {
            rateStyle.fontSize = 36;
        }
        else
        {
            rateStyle.fontSize = 64;
        }
    }
    public void ShowRateDialog()
    {
        // The rects are fixed pixel positions and are not scaled to the screen.
        GUI.Label(new Rect(28, 800, 1024, 512), border);
        GUI.Label(new Rect(38, 810, 1014, 350), thisLanguageManager.GetTextValue("IfYouEnjoy.Key") + "\n "
        + thisLanguageManager.GetTextValue("PlayingTheGame.Key") + "\n" + thisLanguageManager.GetTextValue("TakeAMoment.Key")
        + "\n" + thisLanguageManager.GetTextValue("ToRate.Key"));
        if (GUI.Button(new Rect(700, 1118, 300, 150), thisLanguageManager.GetTextValue("Rate.Key"), rateStyle))
        {
            Application.OpenURL("http://play.google.com/store/apps/details?id=com.example.LightEscape");
            showDialog = false;
        }
        if (GUI.Button(new Rect(400, 1118, 300, 150), thisLanguageManager.GetTextValue("Later.Key"), rateStyle))
        {
            // Asks again 20 games later, for example at 50 instead of 30.
            gamesPlayedToShowDialog += 20;
            showDialog = false;
        }
        if (GUI.Button(new Rect(100, 1118, 300, 150), thisLanguageManager.GetTextValue("No.Key"), rateStyle))
        {
            // -1 is a count that an increment-only counter starting from zero or more does not
            // reach, so the dialog stops appearing.
            gamesPlayedToShowDialog = -1;
            showDialog = false;
        }
    }
}
