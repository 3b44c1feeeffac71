// Stand-in for the Unity engine: audio. The sound card is the console: every Play, PlayOneShot and
// Stop prints a line "[audio] <object>: <clip>".
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; }
        /// <summary>A host call: a named silent clip of the given length, the placeholder for the game's sound.</summary>
        public AudioClip(string name, float length = 1) { this.name = name; this.length = length; assets.Add(this); }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float volume = 1;
        public float pitch = 1;
        bool playing, awakePlayed;
        float startedAt, oneShotEnds;

        public bool isPlaying =>
            playing && clip != null && (loop || Time.unscaledTime - startedAt < clip.length / Mathf.Max(pitch, 0.01f))
            || Time.unscaledTime < oneShotEnds;

        public float time
        {
            get => playing && clip != null ? (Time.unscaledTime - startedAt) * pitch % Mathf.Max(clip.length, 0.001f) : 0;
            set => startedAt = Time.unscaledTime - value / Mathf.Max(pitch, 0.01f);
        }

        public void Play()
        {
            if (!Audible()) return;
            playing = true;
            startedAt = Time.unscaledTime;
            Engine.Print("[audio] " + name + ": " + clip.name + (loop ? " (loop)" : ""));
        }

        public void PlayOneShot(AudioClip c) => PlayOneShot(c, 1);
        public void PlayOneShot(AudioClip c, float volumeScale)
        {
            if (c == null || !Audible(c)) return;
            oneShotEnds = Mathf.Max(oneShotEnds, Time.unscaledTime + c.length);
            Engine.Print("[audio] " + name + ": " + c.name);
        }

        /// <summary>Plays the clip on a new object at the position, destroyed once the clip has played.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
        {
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            AudioSource source = go.AddComponent<AudioSource>();
            source.playOnAwake = false;
            source.clip = clip;
            source.volume = volume;
            source.Play();
            Destroy(go, clip.length);
        }

        public void Stop()
        {
            if (clip != null && playing) Engine.Print("[audio] " + name + ": stop " + clip.name);
            playing = false;
        }

        bool Audible(AudioClip c = null)
        {
            if (!isActiveAndEnabled) { Debug.LogWarning("Can not play a disabled audio source"); return false; }
            return (c ?? clip) != null;
        }

        internal override void EngineUpdate()
        {
            if (!awakePlayed) { awakePlayed = true; if (playOnAwake && clip != null) Play(); }
        }
    }
}
