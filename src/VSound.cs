/*
 * Each Play makes its own object with an AudioSource for the clip at Sounds/name and keeps it in
 * one process-wide list. StopAllSounds stops them; DestroyAllSounds destroys them and empties the
 * list.
 */
using System.Collections.Generic;
using UnityEngine;

public static class VSound {
    public static List<AudioSource> sounds = new List<AudioSource>();

    public static void Play(string name) {
        var source = new GameObject("sound " + name).AddComponent<AudioSource>();
        source.clip = Resources.Load<AudioClip>("Sounds/" + name);
        source.Play();
        sounds.Add(source);
    }

    public static void StopAllSounds() {
        foreach (var source in sounds) {
            source.Stop();
        }
    }

    public static void DestroyAllSounds() {
        foreach (var source in sounds) {
            Object.Destroy(source.gameObject);
        }
        sounds.Clear();
    }
}
