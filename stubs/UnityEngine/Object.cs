/*
 * Stand-in for the Unity engine, not the engine itself: its object model. Every GameObject lives in
 * one static world that Host steps frame by frame. A destroyed object leaves the world (Find, frames,
 * physics and Invokes skip it) and compares equal to null, as in Unity, but C# that still holds it
 * can use it and its components as before.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed; // set by Destroy

        public static bool operator == (Object a, Object b)
        {
            bool aNull = (object)a == null || a.destroyed; // a destroyed object counts as null
            bool bNull = (object)b == null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
        }

        public static bool operator != (Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals (object other)
        {
            return ReferenceEquals (this, other);
        }

        public override int GetHashCode ()
        {
            return base.GetHashCode ();
        }

        /// <summary>
        /// A live copy of a game object, even of a destroyed one (it stands for a prefab asset); the
        /// copy's behaviours Awake at once and Start in the next frame.
        /// </summary>
        public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
        {
            GameObject source = (GameObject)original;
            GameObject copy = new GameObject (source.name + "(Clone)");
            copy.tag = source.tag;
            copy.transform.position = position;
            foreach (Component part in source.components)
            {
                if (part is Transform)
                {
                    continue; // the copy has its own
                }
                Component clone = (Component)part.MemberwiseClone ();
                clone.destroyed = false;
                clone.gameObject = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = behaviour.started = false;
                }
                copy.components.Add (clone);
            }
            GameObject.AwakeAll ();
            return copy;
        }

        public static void Destroy (Object target)
        {
            target.destroyed = true;
            if (target is GameObject gameObject)
            {
                foreach (Component part in gameObject.components)
                {
                    part.destroyed = true;
                }
            }
        }

        public static void DestroyImmediate (Object target)
        {
            Destroy (target);
        }

        public static void DontDestroyOnLoad (Object target)
        {
            ((GameObject)target).kept = true; // survives Application.LoadLevel
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject> (); // the world, in creation order
        internal List<Component> components = new List<Component> ();
        internal bool kept;
        public string tag = "Untagged";
        public readonly Transform transform;

        public GameObject (string name)
        {
            this.name = name;
            transform = AddComponent<Transform> ();
            all.Add (this);
        }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

        public T GetComponent<T> () where T : Component
        {
            foreach (Component part in components)
            {
                if (part is T found)
                {
                    return found;
                }
            }
            return null;
        }

        public T AddComponent<T> () where T : Component, new ()
        {
            T part = new T ();
            part.gameObject = this;
            components.Add (part);
            return part;
        }

        /// <summary>
        /// The first live object of that name.
        /// </summary>
        public static GameObject Find (string name)
        {
            return all.Find (found => !found.destroyed && found.name == name);
        }

        /// <summary>
        /// The live components of type T of every live object, in creation order.
        /// </summary>
        internal static List<T> Live<T> () where T : Component
        {
            List<T> found = new List<T> ();
            foreach (GameObject gameObject in all.ToArray ())
            {
                foreach (Component part in gameObject.components)
                {
                    if (part is T live && !live.destroyed)
                    {
                        found.Add (live);
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Awakes every behaviour not yet awoken, skipping those destroyed meanwhile.
        /// </summary>
        internal static void AwakeAll ()
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour> ())
            {
                if (!behaviour.awoken && !behaviour.destroyed)
                {
                    behaviour.awoken = true;
                    behaviour.Call ("Awake");
                }
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } }

        public T GetComponent<T> () where T : Component
        {
            return gameObject.GetComponent<T> ();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 eulerAngles;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public AudioSource audio { get { return GetComponent<AudioSource> (); } }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody> (); } }

        public Renderer renderer { get { return GetComponent<Renderer> (); } }

        public GUITexture guiTexture { get { return GetComponent<GUITexture> (); } }

        /// <summary>
        /// Calls the method of that name after delay seconds, unless this object is destroyed first.
        /// </summary>
        public void Invoke (string methodName, float delay)
        {
            Host.invokes.Add (Tuple.Create (this, methodName, Time.now + delay));
        }

        /// <summary>
        /// Calls a message method, private ones too, as Unity does; none is fine.
        /// </summary>
        internal void Call (string method, params object[] args)
        {
            MethodInfo found = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (found != null)
            {
                found.Invoke (this, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
        }
    }

    [AttributeUsage (AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }
}
