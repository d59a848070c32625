/*
 * Turns a hit on the player into a death. Any collision, or a trigger from an Obstacle-tagged
 * collider, marks Drag as dead, spawns the Bang effect and plays the explosion. One second later,
 * Switched raises Drag's lost-state flag. The killed flag stops repeated hits in that second from
 * spawning more effects, and Switched clears it for the next round.
 */
using UnityEngine;

public class ColliderController : MonoBehaviour {
    public GameObject Bang;
    private AudioScript audioControler;
    private bool killed;

    void OnCollisionEnter(Collision collision)
    {
        audioControler = GameObject.Find("GameManager").GetComponent<AudioScript>();
        Debug.Log("Player is hit");
        if (!killed)
        {
            GetComponent<Drag>().isDead = true;
            Instantiate(Bang, transform.position, Quaternion.identity);
            audioControler.PlaySound(audioControler.explosion);
            Invoke("Switched", 1);
        }
        killed = true;
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Obstacle")
        {
            audioControler = GameObject.Find("GameManager").GetComponent<AudioScript>();
            Debug.Log("Player is hit");
            if (!killed)
            {
                GetComponent<Drag>().isDead = true;
                Instantiate(Bang, transform.position, Quaternion.identity);
                audioControler.PlaySound(audioControler.explosion);
                Invoke("Switched", 1);
            }
            killed = true;
            // Only the trigger path turns the player white.
            renderer.material.color = Color.white;
        }
    }
    private void Switched()
    {
        killed = false;
        GetComponent<Drag>().switchToLostState = true;
    }
}
