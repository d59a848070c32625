/*
 * Stand-in for the engine's host side, which a phone would drive: it starts the levels, steps the
 * world one frame at a time as Unity orders a frame, takes the finger and the taps, and tells what
 * was drawn, logged and shown. The example and the tests both drive the game through it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public static class Host
    {
        internal static List<string> log = new List<string> ();
        internal static List<Drawing> drawn = new List<Drawing> ();
        internal static List<Tuple<MonoBehaviour, string, float>> invokes = new List<Tuple<MonoBehaviour, string, float>> ();
        internal static Vector2? click; // screen pixels from the top-left, until a button takes it
        private static HashSet<Tuple<BoxCollider, BoxCollider>> overlapping = new HashSet<Tuple<BoxCollider, BoxCollider>> ();

        public static IReadOnlyList<string> Log { get { return log; } }

        public static IReadOnlyList<Drawing> Drawn { get { return drawn; } } // the last frame's GUI calls

        public static bool Quit { get { return Application.quit; } }

        /// <summary>
        /// Destroys every object, the kept ones too, and loads the first of the levels in the next frame.
        /// </summary>
        public static void Start (params Action[] levels)
        {
            foreach (GameObject gameObject in GameObject.all)
            {
                Object.Destroy (gameObject);
            }
            GameObject.all.Clear ();
            log.Clear ();
            drawn.Clear ();
            invokes.Clear ();
            overlapping.Clear ();
            Input.finger = null;
            click = null;
            Time.now = 0;
            Application.quit = false;
            Application.levels = levels;
            Application.LoadLevel (0);
        }

        /// <summary>
        /// One frame: the pending level load, Start, movement, overlaps, Update, due Invokes, OnGUI.
        /// </summary>
        public static void Frame ()
        {
            if (Application.levelToLoad.HasValue)
            {
                foreach (GameObject gameObject in GameObject.all)
                {
                    if (!gameObject.kept)
                    {
                        Object.Destroy (gameObject);
                    }
                }
                Time.levelStart = Time.now;
                Application.levels[Application.levelToLoad.Value] ();
                Application.levelToLoad = null;
                GameObject.AwakeAll ();
            }
            GameObject.all.RemoveAll (gameObject => gameObject.destroyed);
            Send ("Start", behaviour => !behaviour.started && (behaviour.started = true)); // once each
            foreach (Rigidbody body in GameObject.Live<Rigidbody> ())
            {
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
            }
            Overlaps ();
            Send ("Update", behaviour => true);
            foreach (Tuple<MonoBehaviour, string, float> due in invokes.FindAll (invoke => invoke.Item3 <= Time.now + 0.001f))
            {
                invokes.Remove (due);
                if (!due.Item1.destroyed)
                {
                    due.Item1.Call (due.Item2);
                }
            }
            drawn.Clear ();
            Send ("OnGUI", behaviour => true);
            click = null;
            Time.now += Time.deltaTime;
            if (Input.finger.HasValue)
            {
                Touch finger = Input.finger.Value;
                finger.phase = TouchPhase.Stationary;
                Input.finger = Input.finger.Value.phase == TouchPhase.Ended ? (Touch?)null : finger;
            }
        }

        /// <summary>
        /// Calls the message on each live, enabled behaviour that passes the filter, in creation order.
        /// </summary>
        private static void Send (string message, Func<MonoBehaviour, bool> filter)
        {
            foreach (MonoBehaviour behaviour in GameObject.Live<MonoBehaviour> ())
            {
                if (behaviour.enabled && !behaviour.destroyed && filter (behaviour))
                {
                    behaviour.Call (message);
                }
            }
        }

        /// <summary>
        /// Tells the behaviours of both boxes of each pair that began to overlap in this frame.
        /// </summary>
        private static void Overlaps ()
        {
            List<BoxCollider> boxes = GameObject.Live<BoxCollider> ();
            HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>> ();
            for (int i = 0; i < boxes.Count; i++)
            {
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    if (boxes[i].Overlaps (boxes[j].transform.position, boxes[j].size))
                    {
                        now.Add (Tuple.Create (boxes[i], boxes[j]));
                    }
                }
            }
            HashSet<Tuple<BoxCollider, BoxCollider>> before = overlapping;
            overlapping = now;
            foreach (Tuple<BoxCollider, BoxCollider> pair in now)
            {
                if (before.Contains (pair))
                {
                    continue;
                }
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                Tell (pair.Item1, pair.Item2, trigger);
                Tell (pair.Item2, pair.Item1, trigger);
            }
        }

        private static void Tell (Collider to, Collider other, bool trigger)
        {
            foreach (Component part in to.gameObject.components.ToArray ())
            {
                if (part is MonoBehaviour behaviour && !behaviour.destroyed)
                {
                    if (trigger)
                    {
                        behaviour.Call ("OnTriggerEnter", other);
                    }
                    else
                    {
                        behaviour.Call ("OnCollisionEnter", new Collision ());
                    }
                }
            }
        }

        /// <summary>
        /// Runs that many seconds of frames.
        /// </summary>
        public static void Wait (float seconds)
        {
            for (int frames = (int)Math.Round (seconds * 60); frames > 0 && !Quit; frames--)
            {
                Frame ();
            }
        }

        private static void Finger (float x, float y, TouchPhase phase)
        {
            Input.finger = new Touch { position = new Vector2 (x, Screen.height - y), phase = phase };
            Frame ();
        }

        /// <summary>
        /// A finger goes down at these screen pixels from the top-left and stays there; one frame runs.
        /// </summary>
        public static void Touch (float x, float y)
        {
            Finger (x, y, TouchPhase.Began);
        }

        public static void Move (float x, float y)
        {
            Finger (x, y, TouchPhase.Moved);
        }

        public static void Release ()
        {
            if (Input.finger.HasValue)
            {
                Vector2 at = Input.finger.Value.position;
                Finger (at.x, Screen.height - at.y, TouchPhase.Ended);
            }
        }

        /// <summary>
        /// A tap on the GUI at these screen pixels from the top-left: one frame takes it, and the
        /// next draws what it did.
        /// </summary>
        public static void Click (float x, float y)
        {
            click = new Vector2 (x, y);
            Frame ();
            Frame ();
        }

        /// <summary>
        /// The screen: the last frame's GUI calls, the backgrounds, and each shown object in view.
        /// </summary>
        public static List<string> Display ()
        {
            List<string> lines = new List<string> ();
            drawn.ForEach (drawing => lines.Add (drawing.ToString ()));
            foreach (GUITexture background in GameObject.Live<GUITexture> ())
            {
                lines.Add (string.Format (CultureInfo.InvariantCulture, "background {0} alpha {1:0.00}",
                    background.texture == null ? "none" : background.texture.name, background.color.a));
            }
            Camera camera = Camera.main;
            foreach (Renderer shown in GameObject.Live<Renderer> ())
            {
                Vector3 at = camera == null ? new Vector3 (-1, -1, 0) : camera.WorldToScreenPoint (shown.transform.position);
                if (shown.enabled && at.x >= 0 && at.x <= Screen.width && at.y >= 0 && at.y <= Screen.height)
                {
                    lines.Add (string.Format (CultureInfo.InvariantCulture, "{0} at ({1:0},{2:0})", shown.gameObject.name, at.x, Screen.height - at.y));
                }
            }
            return lines;
        }
    }
}
