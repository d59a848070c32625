/*
 * Holds the running score that ScoreScript adds to; Awake zeroes it and finds the Top and Bot
 * objects.
 */
using UnityEngine;

public class MainScore : MonoBehaviour
{

    private GameObject top;
    private GameObject bot;
    private GameObject left;
    private GameObject right;
    public float mainScore;

    void Awake()
    {
        mainScore = 0f;
        top = GameObject.Find("Top");
        bot = GameObject.Find("Bot");
    }
}
