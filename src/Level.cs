/*
 * Level 0, the game's one scene, built in code as the scene file held it: the camera, the prefabs
 * and boss templates kept off-screen, the score zones just outside the view, the player, and the
 * objects that carry the scripts, each with the name, tag and settings that the scripts look up.
 * Host builds it for Application.LoadLevel (0) and then awakes every new behaviour.
 */
using System.Reflection;
using UnityEngine;

public static class Level
{
    private static readonly Vector3 small = new Vector3 (0.5f, 0.5f, 1); // an obstacle or the player

    public static void Build ()
    {
        Make ("Main Camera", "MainCamera", new Vector3 (0, 0, -10)).AddComponent<Camera> ();

        GameObject obstacle = Solid ("Obstacle", "Obstacle", new Vector3 (20, 0, 0), small, true); // prefab
        obstacle.AddComponent<Rigidbody> ();
        GameObject bang = Make ("Bang", "Untagged", new Vector3 (30, 0, 0)); // prefab
        bang.AddComponent<Renderer> ();
        Solid ("Boss2", "Obstacle", new Vector3 (40, 0, 0), new Vector3 (5, 1, 1), true); // a wide block
        Solid ("maze", "Obstacle", new Vector3 (50, 0, 0), new Vector3 (6, 0.5f, 1), true); // a wall row
        GameObject selfDirected = Solid ("SelfDirected", "Obstacle", new Vector3 (60, 0, 0), small, true);
        selfDirected.AddComponent<Rigidbody> ();
        selfDirected.AddComponent<SelfDirectedScreept> ().enabled = false; // BossScript enables the copies

        Zone ("Top", "ScoreTop", new Vector3 (0, 5.25f, 0), new Vector3 (7, 0.5f, 1));
        Zone ("Bot", "ScoreBottom", new Vector3 (0, -5.25f, 0), new Vector3 (7, 0.5f, 1));
        Zone ("Left", "ScoreLeft", new Vector3 (-3.5f, 0, 0), new Vector3 (0.5f, 10, 1));
        Zone ("Right", "ScoreRight", new Vector3 (3.5f, 0, 0), new Vector3 (0.5f, 10, 1));

        GameObject player = Solid ("Player", "Player", Vector3.zero, small, false);
        player.AddComponent<Drag> ();
        player.AddComponent<ColliderController> ().Bang = bang;

        GameObject scoreCounter = Make ("ScoreCounter", "Untagged", Vector3.zero);
        scoreCounter.AddComponent<MainScore> ();
        scoreCounter.AddComponent<BestScoreScript> ();
        GameObject background = Make ("BackgroundSpace", "Untagged", Vector3.zero);
        background.AddComponent<GUITexture> ();
        background.AddComponent<BGChanger> ();
        Make ("ObstaclePrefab", "Untagged", Vector3.zero).AddComponent<ObstacleController> ().obstaclePrefab = obstacle;
        AdManager ads = Make ("AdManager", "Untagged", Vector3.zero).AddComponent<AdManager> ();
        ads.interstitialID = "YOUR_INTERSTITIAL_ID";
        ads.bannerID = "YOUR_BANNER_ID";

        GameObject gameManager = Make ("GameManager", "Untagged", Vector3.zero);
        gameManager.AddComponent<AudioSource> ();
        gameManager.AddComponent<StateManager> ();
        AudioScript sounds = gameManager.AddComponent<AudioScript> ();
        sounds.explosion = Resources.Load ("Audio/explosion") as AudioClip;
        sounds.click = Resources.Load ("Audio/click") as AudioClip;
        ResultsScript results = gameManager.AddComponent<ResultsScript> ();
        results.finalPosition = 600;
        results.finalButtonPosition = 1300;
        results.animationSpeed = 2000;
        BossScript boss = gameManager.AddComponent<BossScript> ();
        boss.obstaclePrefab = obstacle;
        // A serialized private field, set through the field as the editor sets it.
        typeof (BossScript).GetField ("bossSpeed", BindingFlags.Instance | BindingFlags.NonPublic).SetValue (boss, 0.1f);
        gameManager.AddComponent<GamesCounter> ();
        gameManager.AddComponent<TwitterShare> ();
        gameManager.AddComponent<RateAppScript> ();
    }

    private static GameObject Make (string name, string tag, Vector3 position)
    {
        GameObject made = new GameObject (name);
        made.tag = tag;
        made.transform.position = position;
        return made;
    }

    private static GameObject Solid (string name, string tag, Vector3 position, Vector3 size, bool trigger)
    {
        GameObject made = Make (name, tag, position);
        Box (made, size, trigger);
        made.AddComponent<Renderer> ();
        return made;
    }

    private static void Zone (string name, string tag, Vector3 position, Vector3 size)
    {
        GameObject zone = Make (name, tag, position);
        zone.AddComponent<ScoreScript> ();
        Box (zone, size, true);
    }

    private static void Box (GameObject owner, Vector3 size, bool trigger)
    {
        BoxCollider box = owner.AddComponent<BoxCollider> ();
        box.size = size;
        box.isTrigger = trigger;
    }
}
