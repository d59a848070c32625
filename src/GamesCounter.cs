/*
 * Counts games played, loading the total from PlayerPrefs at Start and saving it on each
 * increment.
 */
using UnityEngine;

public class GamesCounter : MonoBehaviour
{
    public int gamesPlayed;
    
    void Start()
    {
        gamesPlayed = PlayerPrefs.GetInt("gamesPlayed");
    }

    public void GamesPlayedIncrement()
    {
        gamesPlayed += 1;
        PlayerPrefs.SetInt("gamesPlayed", gamesPlayed);
    }
}
