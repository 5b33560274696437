/*
 * Plays a sound from Resources/Sounds, by name, at the origin.
 */
using UnityEngine;

public static class SoundPlayer {
    public static void PlaySound(string name) {
        AudioSource.PlayClipAtPoint(Resources.Load("Sounds/" + name) as AudioClip, Vector3.zero);
    }
}
