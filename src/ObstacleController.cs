/*
 * Spawns 20 obstacles and sweeps them across the play area in a cycle of phases named by
 * obstacleStart: top, bottom, left, right, topbottom, leftright, then top again. CreateObstacles
 * spawns them one at a time. MoveObstacles steps each by speed per call and parks any that pass
 * the far edge at a fixed point. When the last obstacle parks, the phase advances and
 * RespawnObstacles lines them up past the new start edge. Returning to top raises speed, sets
 * stageDone and flags BossScript's boss stage; BossScript clears stageDone when its wave ends.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ObstacleController : MonoBehaviour
{

	private GameObject obstacle;
	private Vector3 obstaclePos;
	public GameObject obstaclePrefab;
	int obstacleNumber = 0;
    [SerializeField]
    private float spawnDelay;
	
	/// <summary>
	/// The 20th spawn becomes lastObstacle; it has the highest index and trails the rest, so its
	/// parking ends a phase.
	/// </summary>
	private int totalNumberOfObstacles = 20;
	
	public List<GameObject> obstacles = new List<GameObject>();

	public GameObject lastObstacle;
    bool isLastObstacleSet = false;

	/// <summary>
	/// The step per MoveObstacles call; it starts at 0.1 and rises by 0.05 each full cycle.
	/// </summary>
	public float speed;
    /// <summary>
    /// Respawned obstacles sit speed * distBetweenSpawns apart, so they arrive about 16.67 calls
    /// apart at any speed: 1.667 units at speed 0.1, and 2.5 at 0.15.
    /// </summary>
    public float distBetweenSpawns;
    public bool stageDone;

	public string obstacleStart = "top";

    private BossScript bossScript;

    void Start () {
        speed = 0.1f;
        distBetweenSpawns = 16.67f;
        spawnDelay = 0.3f;
        bossScript = GameObject.Find("GameManager").GetComponent<BossScript>();
	}
	
	public void MoveObstacles()
	{
		switch (obstacleStart)
		{
		case "top":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(obstacle.transform.position.x,
				                                          obstacle.transform.position.y-speed,
				                                          obstacle.transform.position.z);
				// Past the edge an obstacle is reset to the park point on every call, so it stays
				// there; the exact equality on lastObstacle works because parking assigns that
				// exact value.
				if (obstacle.transform.position.y < -5.5f)
				{
					obstacle.transform.position = new Vector3(0, -5.5f, 0);
					if (isLastObstacleSet) 
					{
						// Only the last obstacle's parking advances the phase; RespawnObstacles
						// only moves obstacles, so the list this loop walks is unchanged.
						if(lastObstacle.transform.position.y == -5.5f)
						{	
							obstacleStart = "bottom";
							RespawnObstacles();
						}
					}
				}
			}
			break;
		case "bottom":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(obstacle.transform.position.x,
				                                          obstacle.transform.position.y+speed,
				                                          obstacle.transform.position.z);
				if(obstacle.transform.position.y > 5.5f)
				{
					obstacle.transform.position = new Vector3(0, 5.5f, 0);
					if (isLastObstacleSet) 
					{
						if (lastObstacle.transform.position.y == 5.5f)
						{
							obstacleStart = "left";
							RespawnObstacles();
						}
					}
				}
			}
			break;
		case "left":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(obstacle.transform.position.x+speed,
				                                          obstacle.transform.position.y,
				                                          obstacle.transform.position.z);
				if(obstacle.transform.position.x > 4)
				{
					obstacle.transform.position = new Vector3(4, 0, 0);
					if (isLastObstacleSet)
					{
						if (lastObstacle.transform.position.x == 4)
						{
							obstacleStart = "right";
							RespawnObstacles();
						}
					}
				}
			}
			break;
		case "right":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(obstacle.transform.position.x-speed,
				                                          obstacle.transform.position.y,
				                                          obstacle.transform.position.z);
				if(obstacle.transform.position.x < -4)
				{
					obstacle.transform.position = new Vector3(-4, 0, 0);
					if (isLastObstacleSet)
					{
						if (lastObstacle.transform.position.x == -4)
						{
							obstacleStart = "topbottom";
							RespawnObstacles();
						}
					}
				}
			}	
			break;
		case "topbottom":
			foreach (GameObject obstacle in obstacles)
			{
				// Odd indices move down and even ones up; lastObstacle, at index 19, is odd and
				// parks at the bottom.
				if (obstacles.IndexOf(obstacle)%2==1)
				{
					obstacle.transform.position = new Vector3(obstacle.transform.position.x,
					                                          obstacle.transform.position.y-speed,
					                                          obstacle.transform.position.z);
					if (obstacle.transform.position.y < -5.5f)
					{
						obstacle.transform.position = new Vector3(0, -5.5f, 0);
					}
				}
				else
				{
					obstacle.transform.position = new Vector3(obstacle.transform.position.x,
					                                          obstacle.transform.position.y+speed,
					                                          obstacle.transform.position.z);
					if (obstacle.transform.position.y > 5.5f)
					{
						obstacle.transform.position = new Vector3(0, 5.5f, 0);
						if (isLastObstacleSet) 
						{
							// Tested on the upward branch: the phase ends when an upward obstacle
							// parks at the top after the last one has parked at the bottom.
							if(lastObstacle.transform.position.y == -5.5f)
							{	
								obstacleStart = "leftright";
								RespawnObstacles();
							}
						}
					}
				}
			}
			break;
		case "leftright":
			foreach (GameObject obstacle in obstacles)
			{
				// Odd indices move right and even ones left; the last obstacle, at index 19, parks
				// at x = 4, which the leftward branch tests.
				if (obstacles.IndexOf(obstacle)%2==1)
				{
					obstacle.transform.position = new Vector3(obstacle.transform.position.x+speed,
					                                          obstacle.transform.position.y,
					                                          obstacle.transform.position.z);
					if(obstacle.transform.position.x > 4)
					{
						obstacle.transform.position = new Vector3(4, 0, 0);
					}
				}
				else
				{
					obstacle.transform.position = new Vector3(obstacle.transform.position.x-speed,
					                                          obstacle.transform.position.y,
					                                          obstacle.transform.position.z);
					if(obstacle.transform.position.x < -4)
					{
						obstacle.transform.position = new Vector3(-4, 0, 0);
						if (isLastObstacleSet)
						{
							if (lastObstacle.transform.position.x == 4)
							{
								obstacleStart = "top";
								RespawnObstacles();
							}
						}
					}
				}
			}
			break;
		}
	}
	
	/// <summary>
	/// Spawns one obstacle at y = 6 with a random x, then reschedules itself every spawnDelay
	/// seconds until 20 exist, named Obstacle1 to Obstacle20.
	/// </summary>
	public void CreateObstacles() {
		obstaclePos = new Vector3(
			UnityEngine.Random.Range(-3f, 3f),
			6f,
			0);
		obstacle = Instantiate(
			obstaclePrefab,
			obstaclePos,
			Quaternion.identity) as GameObject;
		obstacles.Add(obstacle);
		obstacle.name = "Obstacle" + (obstacleNumber + 1);
        // Matched by name, so the 20th spawn becomes lastObstacle; after it, the count check below
        // schedules nothing more.
        if (obstacle.name == "Obstacle" + totalNumberOfObstacles)
        {
			lastObstacle = obstacle;
            isLastObstacleSet = true;
        }
        obstacleNumber++;

        if(totalNumberOfObstacles > obstacleNumber)
        {
            Invoke("CreateObstacles", spawnDelay);
        }
    }

	/// <summary>
	/// Lines obstacles up beyond the start edge of the new phase, index i being i * speed *
	/// distBetweenSpawns past it; for top at speed 0.1, index 3 goes to y = 6 + 0.1 * 16.67 * 3 ≈
	/// 11.0.
	/// </summary>
	private void RespawnObstacles()
	{
		switch (obstacleStart)
		{
		case "bottom":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(
					UnityEngine.Random.Range(-3f, 3f), 
					-6 - speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
					0);
			}
			break;
		case "left":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(
					-4 - speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
					UnityEngine.Random.Range(-4f, 4f), 
					0);
			}
			break;
		case "right":
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(
					4 + speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
					UnityEngine.Random.Range(-4f, 4f),
					0);
			}
			break;
		case "topbottom":
			foreach (GameObject obstacle in obstacles)
			{
				// Odd indices start above so they move down, and even ones start below so they
				// move up, matching MoveObstacles.
				if (obstacles.IndexOf(obstacle)%2==1)
				{
					obstacle.transform.position = new Vector3(
						UnityEngine.Random.Range(-3f, 3f),
						6 + speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
						0);
				}
				else
				{
					obstacle.transform.position = new Vector3(
						UnityEngine.Random.Range(-3f, 3f),
						-6 - speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
						0);
				}
			}
			break;
		case "leftright":
			foreach (GameObject obstacle in obstacles)
			{
				// Odd indices start on the left so they move right, and even ones start on the
				// right so they move left.
				if (obstacles.IndexOf(obstacle)%2==1)
				{
					obstacle.transform.position = new Vector3(
						-4 - speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
						UnityEngine.Random.Range(-4f, 4f),
						0);
				}
				else
				{
					obstacle.transform.position = new Vector3(
						4 + speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
						UnityEngine.Random.Range(-4f, 4f),
						0);
				}
			}
			break;
		// Reaching top closes a full cycle; speed grows before the positions are computed, so the
		// new spacing already uses it.
		case "top":
            stageDone = true;
            bossScript.bossStage = true;
			speed += 0.05f;
			foreach (GameObject obstacle in obstacles)
			{
				obstacle.transform.position = new Vector3(
					UnityEngine.Random.Range(-3f, 3f), 
					6 + speed * distBetweenSpawns * obstacles.IndexOf(obstacle),
					0);
			}
			break;
		}
	}
	
	/// <summary>
	/// Destroys every obstacle object and empties the list.
	/// </summary>
	public void DestroyObstacles()
	{
		foreach (GameObject obstacle in obstacles)
		{
			Destroy(obstacle);
		}
		obstacles.Clear();
	}
}
