/*
 * Runs the boss waves; ObstacleController sets bossStage when one is due. CreateBoss builds the
 * wave chosen by bossNumber once, guarded by bossInstantiated. MoveBoss slides the pieces that are
 * not driven by physics. FinishBoss destroys pieces that have fallen past a height; when a wave is
 * gone it clears bossStage, bossInstantiated and the controller's stageDone and picks the next
 * wave. Waves run 0, 1, 2, 3 and back to 0, and which list holds pieces tells MoveBoss and
 * FinishBoss which wave is live.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BossScript : MonoBehaviour {

    public bool bossStage;
    private ObstacleController obstacleController;

    private GameObject obstacle;
    public GameObject obstaclePrefab;
    public bool bossInstantiated;
    private Vector3 obstaclePos;
    /// <summary>
    /// Selects the wave: 0 spawns 21 obstaclePrefab copies, 1 one Boss2 copy, 2 eleven maze copies,
    /// 3 a stream of SelfDirected copies aimed at the player.
    /// </summary>
    public byte bossNumber;
    private GameObject BossTwo;
    private GameObject Maze;
    private GameObject AnotherObstacle;
    private GameObject SelfDirected;
    private SelfDirectedScreept SDS;
    /// <summary>
    /// True while wave 1's Boss2 copy exists; FinishBoss checks that copy's height only when it is
    /// set.
    /// </summary>
    private bool secBos;
    /// <summary>
    /// Counts the SelfDirected copies spawned after the first one in wave 3.
    /// </summary>
    private int NumSelf;
    /// <summary>
    /// One list per wave kind; MoveBoss moves the single boss only when all three are empty, which
    /// marks wave 1.
    /// </summary>
    private List<GameObject> Boss1 = new List<GameObject>();
    private List<GameObject> Mazes = new List<GameObject>();
    private List<GameObject> SelfDirs = new List<GameObject>();
    /// <summary>
    /// The per-call downward step for wave 1 and 2 pieces, and a multiplier on each shot's force in
    /// wave 3.
    /// </summary>
    [SerializeField]
    private float bossSpeed;

    void Awake()
    {
        bossStage = false;
        // Scene templates are found by name; the waves clone Boss2, maze and SelfDirected rather
        // than moving them.
        obstacleController = GameObject.Find("ObstaclePrefab").GetComponent<ObstacleController>();
        BossTwo = GameObject.Find("Boss2");
        Maze = GameObject.Find("maze");
        SelfDirected = GameObject.Find("SelfDirected");
    }
    public void CreateBoss()
    {
        if (!bossInstantiated)
        {
            switch (bossNumber)
            {
                case 0:
                    obstacleController = GameObject.Find("ObstaclePrefab").GetComponent<ObstacleController>();
                    BossTwo = GameObject.Find("Boss2");
                    Maze = GameObject.Find("maze");
                    SelfDirected = GameObject.Find("SelfDirected");
                    // Clearing the lists leaves only this wave's pieces for FinishBoss to track.
                    Boss1.Clear();
                    Debug.Log("Boss1 " + Boss1.Count);
                    Mazes.Clear();
                    SelfDirs.Clear();
                    // i runs 0..20, giving 21 copies 3 units apart from y = 6 to y = 66, each at a
                    // random x in -3..3.
                    for (int i = 0; i <= 20; ++i)
                    {
                        obstaclePos = new Vector3(
                            UnityEngine.Random.Range(-3f, 3f),
                            6f + i * 3,
                            0);
                        obstacle = Instantiate(
                            obstaclePrefab,
                            obstaclePos,
                            Quaternion.identity) as GameObject;
                        obstacle.name = "Boss" + bossNumber;
                        // These pieces fall under this push and physics, which is why MoveBoss
                        // never moves Boss1.
                        obstacle.rigidbody.AddForce(new Vector3(0, -300, 0));
                        Boss1.Add(obstacle);
                        obstacle = null;
                     
                    }
                    break;
                case 1:
                    // x lands in -1.3..6.7, from the -4..4 roll plus 2.7.
                    obstaclePos = new Vector3(UnityEngine.Random.Range(-4f, 4f) + 2.7f,
                            10f,
                            0);
                    obstacle = Instantiate(
                            BossTwo,
                            obstaclePos,
                            Quaternion.identity) as GameObject; 
                    obstacle.name = "Boss" + bossNumber;
                    // Marks wave 1, so FinishBoss waits for this copy to pass y = -14.
                    secBos = true;
                    break;
                case 2:
                    float startX = UnityEngine.Random.Range(-3f, 3f);
                    for (int i = 0; i <= 10; i++)
                    {
                        // This is a random walk: each piece shifts x by up to 1, and an overshoot
                        // past ±3 is pulled back by 1, so x stays in -3..3 before the -4.5 shift.
                        // For example, 2.6 plus 0.8 is 3.4, which is pulled back to 2.4; pieces
                        // sit one unit apart from y = 6 to 16.
                        startX += UnityEngine.Random.Range(-1f, 1f);
                        if (startX > 3)
                            startX -= 1;
                        if (startX < -3)
                            startX += 1;
                        obstaclePos = new Vector3(startX - 4.5f,
                            6f + i,
                            0);
                        Mazes.Add(Instantiate(
                            Maze,
                            obstaclePos,
                            Quaternion.identity) as GameObject);
                    }
                        break;
                case 3:
                    obstaclePos = new Vector3(
                                UnityEngine.Random.Range(-5f, 5f),
                                6f,
                                0);
                    AnotherObstacle = Instantiate(
                            SelfDirected,
                            obstaclePos,
                            Quaternion.identity) as GameObject;
                    SelfDirs.Add(AnotherObstacle);
                    // The count restarts with this first shot, so spawn runs 11 more times: 12
                    // shots in all, one per second.
                    NumSelf = 0;
                    SDS = AnotherObstacle.GetComponent<SelfDirectedScreept>();
                    SDS.enabled = true;
                    // Enabling the copy lets its Start aim and push it on a later frame, so the
                    // scaled force is the one used.
                    SDS.force *= bossSpeed;
                    Invoke("spawn", 1f);
                    // bossNumber is already back to 0 here, while the shots are still in flight.
                    bossNumber = 0;
                    break;
            }
                // Set for any bossNumber, so CreateBoss does nothing more until FinishBoss clears
                // it.
                bossInstantiated = true;
            }
    }
    private void spawn()
    {
        obstaclePos = new Vector3(
                        UnityEngine.Random.Range(-10f, 10f),
                        6f,
                        0);
        AnotherObstacle = Instantiate(
                SelfDirected,
                obstaclePos,
                Quaternion.identity) as GameObject;
        SDS = AnotherObstacle.GetComponent<SelfDirectedScreept>();
        SDS.enabled = true;
        SDS.force *= bossSpeed;
        SelfDirs.Add(AnotherObstacle);
        NumSelf +=1;
        // Reschedules itself each second until NumSelf reaches 11.
        if(NumSelf<11)
        Invoke("spawn", 1f);
    }
    public void MoveBoss()
    {
        if (bossInstantiated)
        {
            // During wave 1 all three lists are empty, so this moves the Boss2 copy.
            if (Mazes.Count == 0 && SelfDirs.Count ==0 && Boss1.Count ==0)
            {
                obstacle.transform.position = new Vector3(obstacle.transform.position.x,
                obstacle.transform.position.y - bossSpeed,
                obstacle.transform.position.z);
            }
            if(Mazes.Count!=0)
            {
                foreach (GameObject m in Mazes)
                {
                    m.transform.position = new Vector3(m.transform.position.x,
                                    m.transform.position.y - bossSpeed,
                                    m.transform.position.z);
                }
            }
        }
    }

    public void FinishBoss()
    {
        if (secBos)
        { if (obstacle.transform.position.y < -14f)
            {
                Destroy(obstacle);
                bossStage = false;
                obstacleController.stageDone = false;
                bossInstantiated = false;
                bossNumber++;
            secBos = false;
            }
        }
        if (Mazes.Count != 0)
        {
            // ToArray lets pieces be removed while looping; the count check inside the loop fires
            // on the iteration that removes the final piece.
            foreach (GameObject m in Mazes.ToArray())
            {
                if (m.transform.position.y < -6f)
                {
                    Mazes.Remove(m);
                    Destroy(m);
                }
                if(Mazes.Count == 0)
                {
                    bossStage = false;
                    obstacleController.stageDone = false;
                    bossInstantiated = false;
                    bossNumber++;
                }
            }
        }
        if (SelfDirs.Count != 0)
        {
            foreach (GameObject m in SelfDirs.ToArray())
            {
                if (m.transform.position.y < -6f)
                {
                    SelfDirs.Remove(m);
                    Destroy(m);
                }
                if (SelfDirs.Count == 0)
                {
                    bossStage = false;
                    obstacleController.stageDone = false;
                    bossInstantiated = false;
                    bossNumber = 0; // the shots are the last boss; the first comes next
                    
                }
            }
        }
        if (Boss1.Count != 0)
        {
            foreach (GameObject m in Boss1.ToArray())
            {
                // Boss1 pieces must drop below -10 rather than -6; destroying before removing is
                // harmless because the array copy is iterated.
                if (m.transform.position.y < -10f)
                {
                    Destroy(m);
                    Boss1.Remove(m);
                }
                if (Boss1.Count == 0)
                {
                    bossStage = false;
                    obstacleController.stageDone = false;
                    bossInstantiated = false;
                    bossNumber++;
                }
            }
        }
    }
}
