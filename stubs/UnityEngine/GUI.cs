/*
 * Stand-in for the Unity engine, not the engine itself: the immediate-mode GUI. Nothing is drawn;
 * each call of the frame is recorded, in screen pixels, for Host, and a click that Host was given is
 * taken by the first button drawn under it.
 */
namespace UnityEngine
{
    /// <summary>
    /// One GUI call of the last frame: its kind, its text or texture name, and where it lies on the screen.
    /// </summary>
    public class Drawing
    {
        public string kind, text, texture;
        public Rect rect;

        public override string ToString ()
        {
            return kind + " " + (texture ?? "\"" + text?.Replace ("\n", "\\n") + "\"") + " " + rect;
        }
    }

    public static class GUI
    {
        public static GUISkin skin;
        public static Matrix4x4 matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (1, 1, 1));

        private static Drawing Draw (string kind, Rect position, string text, Texture image, bool textured)
        {
            Drawing drawing = new Drawing { kind = kind, text = text, rect = matrix.Apply (position) };
            if (textured)
            {
                drawing.texture = image == null ? "none" : image.name;
            }
            Host.drawn.Add (drawing);
            return drawing;
        }

        private static bool Clicked (Drawing button)
        {
            if (Host.click.HasValue && button.rect.Contains (Host.click.Value))
            {
                Host.click = null; // taken
                return true;
            }
            return false;
        }

        public static bool Button (Rect position, string text)
        {
            return Clicked (Draw ("Button", position, text, null, false));
        }

        public static bool Button (Rect position, string text, GUIStyle style)
        {
            return Clicked (Draw ("Button", position, text, null, false));
        }

        public static bool Button (Rect position, Texture image, GUIStyle style)
        {
            return Clicked (Draw ("Button", position, null, image, true));
        }

        public static void Label (Rect position, string text)
        {
            Draw ("Label", position, text, null, false);
        }

        public static void Label (Rect position, string text, GUIStyle style)
        {
            Draw ("Label", position, text, null, false);
        }

        public static void Label (Rect position, Texture image)
        {
            Draw ("Label", position, null, image, true);
        }

        public static void DrawTexture (Rect position, Texture image)
        {
            Draw ("DrawTexture", position, null, image, true);
        }
    }
}
