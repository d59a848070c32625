/*
 * Lets one finger drag a Player-tagged object while canDrag is set, and reports state changes
 * through public flags. A grab raises switchToPlayState. A release raises switchToLostState unless
 * isDead is set; in that case ColliderController raises it instead.
 */
using UnityEngine;

public class Drag : MonoBehaviour
{
    private float dist;
    public bool dragging;
    private Vector3 offset;
    private Transform toDrag;
    private Vector3 v3;
    public bool switchToPlayState = false;
    public bool switchToLostState = false;
    public bool canDrag;
    public bool isDead;

    void Update()
    {
        if (canDrag)
        {
            //Touch input
            if (Input.touchCount != 1)
            {
                dragging = false;
                return;
            }
            Touch touch = Input.touches[0];
            Vector3 pos = touch.position;
            if (touch.phase == TouchPhase.Began)
            {
                RaycastHit hit;
                Ray ray = Camera.main.ScreenPointToRay(pos);
                if (Physics.Raycast(ray, out hit) && hit.collider.tag == "Player")
                {
                    toDrag = hit.transform;
                    // Depth from the camera to the object along z, used as the screen point's z so
                    // ScreenToWorldPoint lands in the object's plane.
                    dist = hit.transform.position.z - Camera.main.transform.position.z;
                    v3 = new Vector3(pos.x, pos.y, dist);
                    v3 = Camera.main.ScreenToWorldPoint(v3);
                    // Keeps the grab point under the finger: object at (1, 2) and finger at (1.5,
                    // 2) give (-0.5, 0), so a finger at (3, 0) puts the object at (2.5, 0).
                    offset = toDrag.position - v3;
                    dragging = true;
                    switchToPlayState = true;
                    renderer.material.color = Color.yellow;
                }
            }
            if (dragging && touch.phase == TouchPhase.Moved)
            {
                v3 = new Vector3(pos.x, pos.y, dist);
                v3 = Camera.main.ScreenToWorldPoint(v3);
                toDrag.position = v3 + offset;
            }
            if (dragging && (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled))
            {
                if (!isDead)
                {
                    dragging = false;
                    renderer.material.color = Color.white;
                    switchToLostState = true;
                }
            }
        }
    }
}
