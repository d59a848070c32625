/*
 * Stand-in for the Unity engine, not the engine itself: a plain 2D physics in the camera's plane
 * (axis-aligned boxes, velocities without gravity), the orthographic camera and touch input.
 */
using System;

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking along z; screen points are pixels from the bottom-left.
    /// </summary>
    public class Camera : Behaviour
    {
        private const float orthographicSize = 5f; // half the height of the view

        public static Camera main
        {
            get { return GameObject.Live<Camera> ().Find (camera => camera.tag == "MainCamera"); }
        }

        private float PixelsPerUnit { get { return Screen.height / (2 * orthographicSize); } }

        public Vector3 ScreenToWorldPoint (Vector3 point)
        {
            Vector3 eye = transform.position;
            return new Vector3 (eye.x + (point.x - Screen.width / 2f) / PixelsPerUnit,
                eye.y + (point.y - Screen.height / 2f) / PixelsPerUnit, eye.z + point.z);
        }

        public Vector3 WorldToScreenPoint (Vector3 point)
        {
            Vector3 eye = transform.position;
            return new Vector3 (Screen.width / 2f + (point.x - eye.x) * PixelsPerUnit,
                Screen.height / 2f + (point.y - eye.y) * PixelsPerUnit, point.z - eye.z);
        }

        public Ray ScreenPointToRay (Vector3 point)
        {
            return new Ray { origin = ScreenToWorldPoint (new Vector3 (point.x, point.y, 0)) };
        }
    }

    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = new Vector3 (1, 1, 1); // centred on the object

        /// <summary>
        /// Whether this box and one of that centre and size overlap in the camera's plane.
        /// </summary>
        internal bool Overlaps (Vector3 centre, Vector3 otherSize)
        {
            Vector3 d = transform.position - centre;
            return Math.Abs (d.x) < (size.x + otherSize.x) / 2 && Math.Abs (d.y) < (size.y + otherSize.y) / 2;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity; // moves the object each frame

        public void AddForce (Vector3 force)
        {
            velocity = velocity + force * 0.02f; // one fixed step (0.02 s) of the force on a mass of 1
        }

        /// <summary>
        /// The force turned by the object's angle about z.
        /// </summary>
        public void AddRelativeForce (Vector3 force)
        {
            double angle = transform.eulerAngles.z * Math.PI / 180;
            AddForce (new Vector3 ((float)(force.x * Math.Cos (angle) - force.y * Math.Sin (angle)),
                (float)(force.x * Math.Sin (angle) + force.y * Math.Cos (angle)), force.z));
        }
    }

    public struct Ray
    {
        public Vector3 origin; // the ray runs along z
    }

    public struct RaycastHit
    {
        public Collider collider;

        public Transform transform { get { return collider.transform; } }
    }

    public class Collision
    {
    }

    public static class Physics
    {
        /// <summary>
        /// The first box, in creation order, that the ray along z passes through.
        /// </summary>
        public static bool Raycast (Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit { collider = GameObject.Live<BoxCollider> ().Find (box => box.Overlaps (ray.origin, Vector3.zero)) };
            return hit.collider != null;
        }
    }

    public enum TouchPhase
    {
        Began, Moved, Stationary, Ended, Canceled
    }

    public struct Touch
    {
        public Vector2 position; // pixels from the bottom-left
        public TouchPhase phase;
    }

    /// <summary>
    /// The one finger that Host puts on the screen.
    /// </summary>
    public static class Input
    {
        internal static Touch? finger;

        public static int touchCount { get { return finger.HasValue ? 1 : 0; } }

        public static Touch[] touches { get { return finger.HasValue ? new[] { finger.Value } : new Touch[0]; } }

        public static Vector3 mousePosition { get { return finger.HasValue ? finger.Value.position : new Vector2 (); } }
    }
}
