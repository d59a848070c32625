/*
 * Keeps the best score: it is loaded from PlayerPrefs at Start, and a higher score passed to
 * CheckBestScore is saved and reported.
 */
using UnityEngine;

public class BestScoreScript : MonoBehaviour
{
   public float bestScore;

    private void Start()
    {
        bestScore = PlayerPrefs.GetFloat("BestScore");
    }
    public void CheckBestScore(float score)
    {
        if(score > bestScore)
        {
            bestScore = score;
            // Rounded up for the leaderboard, so 12.3 is reported as 13; the callback ignores the
            // outcome.
            Social.ReportScore(Mathf.CeilToInt(score), "YOUR_LEADERBOARD_ID", (bool success) =>
            {
            });
            PlayerPrefs.SetFloat("BestScore", bestScore);
        }
    }
}
