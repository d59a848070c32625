/*
 * Animates a results panel: each ShowResults call moves position up and buttonPosition down at
 * animationSpeed units per second. Each one snaps to its final value once it reaches or passes it.
 */
using UnityEngine;

public class ResultsScript : MonoBehaviour
{
    public float position;
    public float finalPosition;
    public float buttonPosition;
    public float finalButtonPosition;
    public float animationSpeed;

    void Awake()
    {

    }

    public void ShowResults()
    {
        if (position < finalPosition)
        {
            position += animationSpeed * Time.deltaTime;
        }
        else
        {
            position = finalPosition;
        }
        if (buttonPosition > finalButtonPosition)
        {
            buttonPosition -= animationSpeed * Time.deltaTime;
        }
        else
        {

            buttonPosition = finalButtonPosition;
        }
    }
}
