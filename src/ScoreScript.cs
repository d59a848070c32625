/*
 * Scores obstacles passing trigger zones tagged ScoreTop, ScoreBottom, ScoreLeft or ScoreRight.
 * Only the zone on the exit side of the current obstacleStart phase counts. Each pass adds speed
 * times a phase multiplier to MainScore, so points grow as speed rises each cycle.
 */
using UnityEngine;

public class ScoreScript : MonoBehaviour
{
    public float score;
    private ObstacleController obstacle;
    private MainScore mainScore;

    void Start()
    {
        score = 0f;
        obstacle = GameObject.Find("ObstaclePrefab").GetComponent<ObstacleController>();
        mainScore = GameObject.Find("ScoreCounter").GetComponent<MainScore>();
    }
    void OnTriggerEnter(Collider other)
    {
        // Multipliers are 100 for top and bottom, 50 for left, right and topbottom, and 25 for
        // leftright. At speed 0.1 a top-phase pass gives 10 and a leftright pass 2.5; at 0.15 a
        // top pass gives 15.
        switch (obstacle.obstacleStart)
        {
            case "top":
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreBottom")
                {
                    mainScore.mainScore += (obstacle.speed * 100);
                }
                break;
            case "bottom":
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreTop")
                {
                    mainScore.mainScore += (obstacle.speed * 100);
                }
                break;
            case "left":
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreRight")
                {
                    mainScore.mainScore += (obstacle.speed * 50);
                }
                break;
            case "right":
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreLeft")
                {
                    mainScore.mainScore += (obstacle.speed * 50);
                }
                break;
            // In two-direction phases both opposing zones score, each at the reduced rate.
            case "topbottom":
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreBottom")
                {
                    mainScore.mainScore += (obstacle.speed * 50);
                }
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreTop")
                {
                    mainScore.mainScore += (obstacle.speed * 50);
                }
                break;
            case "leftright":
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreLeft")
                {
                    mainScore.mainScore += (obstacle.speed * 25);
                }
                if (other.tag == "Obstacle" && gameObject.tag == "ScoreRight")
                {
                    mainScore.mainScore += (obstacle.speed * 25);
                }
                break;
        }
    }
}
