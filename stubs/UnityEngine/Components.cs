// Stands in for the Unity engine: animation flags, the camera, sound, sprites and the UI's texts, images and input fields.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> flags = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => flags[name] = value;
        public bool GetBool(string name) => flags.TryGetValue(name, out bool value) && value;
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays silently: it prints the clip's name as it starts, and plays for the clip's length.</summary>
    public class AudioSource : Behaviour
    {
        [NonSerialized] double playingUntil;

        public bool isPlaying => Host.time < playingUntil;

        public void PlayOneShot(AudioClip clip)
        {
            if (clip == null)
            {
                Debug.LogWarning("AudioSource.PlayOneShot: no clip to play");
                return;
            }
            Console.WriteLine("♪ " + clip.name);
            playingUntil = Math.Max(playingUntil, Host.time + clip.length);
        }

        public void Stop() => playingUntil = 0;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class InputField : MonoBehaviour
    {
        public string text = "";
    }
}
