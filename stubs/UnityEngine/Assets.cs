/*
 * Stand-in for the Unity engine, not the engine itself: assets loaded from the Resources folder
 * beside the program, the components that show or play them (nothing is really drawn or heard: what
 * they do is logged or printed by Host), and the application's level list, links and quitting.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Font : Object
    {
    }

    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
    }

    public class TextAsset : Object
    {
        public string text;
    }

    public enum TextAnchor
    {
        UpperCenter, MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
        public Texture2D background;
    }

    public class GUIStyle
    {
        public TextAnchor alignment;
        public int fontSize;
        public Font font;
        public GUIStyleState normal = new GUIStyleState ();
        public GUIStyleState active = new GUIStyleState ();
    }

    public class GUISkin : Object
    {
        public Font font;
        public GUIStyle label = new GUIStyle ();
        public GUIStyle button = new GUIStyle ();
    }

    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object> ();

        /// <summary>
        /// The file Resources/path.* beside the program, typed by its ending, or null when there is
        /// none; the asset's name is its path, and a second load gives the same asset.
        /// </summary>
        public static Object Load (string path)
        {
            Object asset;
            if (loaded.TryGetValue (path, out asset))
            {
                return asset;
            }
            string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
            string[] files = Directory.Exists (folder) ? Directory.GetFiles (folder, Path.GetFileName (path) + ".*") : new string[0];
            if (files.Length == 0)
            {
                return null;
            }
            switch (Path.GetExtension (files[0]))
            {
                case ".png": asset = new Texture2D (); break;
                case ".ttf": asset = new Font (); break;
                case ".mat": asset = new Material (); break;
                case ".guiskin": asset = new GUISkin (); break;
                case ".wav": asset = new AudioClip (); break;
                case ".txt": asset = new TextAsset { text = File.ReadAllText (files[0]) }; break;
                default: return null;
            }
            asset.name = path;
            loaded[path] = asset;
            return asset;
        }
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1f;
        public AudioClip clip;
        private bool playing;

        public void Play ()
        {
            playing = true;
            Debug.Log ("Audio: play " + clip?.name);
        }

        public void Pause ()
        {
            if (playing)
            {
                playing = false;
                Debug.Log ("Audio: pause " + clip?.name);
            }
        }

        public void PlayOneShot (AudioClip sound)
        {
            Debug.Log ("Audio: one shot " + sound?.name);
        }
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material ();
    }

    /// <summary>
    /// A full-screen picture behind the GUI.
    /// </summary>
    public class GUITexture : Behaviour
    {
        public Texture texture;
        public Color color = Color.white;
    }

    public static class Application
    {
        internal static Action[] levels; // set by Host.Start
        internal static int? levelToLoad;
        internal static bool quit;

        /// <summary>
        /// Done at the start of the next frame, as Unity does.
        /// </summary>
        public static void LoadLevel (int index)
        {
            levelToLoad = index;
        }

        public static void OpenURL (string url)
        {
            Debug.Log ("Open URL: " + url);
        }

        public static void Quit ()
        {
            Debug.Log ("Quit");
            quit = true;
        }
    }
}
