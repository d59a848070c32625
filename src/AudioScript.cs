/*
 * Plays a given clip once on this object's audio source, and holds the explosion and click clips
 * for callers.
 */
using UnityEngine;

public class AudioScript : MonoBehaviour
{
    public AudioClip explosion;
    public AudioClip click;

    public void PlaySound(AudioClip sound)
    {
        audio.PlayOneShot(sound);
    }
}
