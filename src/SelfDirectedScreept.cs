/*
 * Aims a spawned shot at the player once, at Start, and pushes it along its local up axis with
 * force.
 */
using UnityEngine;

public class SelfDirectedScreept : MonoBehaviour {

    GameObject player;
    float a;
    float b;
    float omega;
    public float force = 5000f;

	void Start () {
        player = GameObject.Find("Player");
        a = Mathf.Abs(player.transform.position.y - transform.position.y);
        b = Mathf.Abs(player.transform.position.x - transform.position.x);
        // Rotation about z toward the player: a player 3 below and 3 to the right gives atan(1) =
        // 45°, omega 135° and angle -135°, so local up becomes (0.71, -0.71), down and right. With
        // equal x, a/b is infinite, omega is 180 and neither branch rotates.
        omega = Mathf.Atan(a / b) * Mathf.Rad2Deg + 90f;
        Debug.Log("A " + a);
        Debug.Log("a/b " + a / b);
        Debug.Log("B " + b);
        Debug.Log("Omega " + omega);
        if (player.transform.position.x > transform.position.x)
        {
            transform.eulerAngles = new Vector3(0f, 0f, -omega);
        }
        if (player.transform.position.x < transform.position.x)
        {
            transform.eulerAngles = new Vector3(0f, 0f, omega);
        }
        rigidbody.AddRelativeForce(new Vector3(0f, force, 0f));
    }

    void Update()
    {
       
    }
}
