// Stand-in for the Unity engine: audio, camera, light, particle, renderer and sprite components that hold state.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip(name, (float)lengthSamples / frequency);
    }

    // Plays in real time: isPlaying holds for the clip's length after Play (for ever when looping).
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        bool playing;
        double end, oneShotEnd;
        public bool isPlaying => (playing && (loop || EngineHost.realTime < end)) || EngineHost.realTime < oneShotEnd;
        public void Play()
        {
            playing = clip != null;
            end = EngineHost.realTime + (clip != null ? clip.length : 0);
        }
        public void Stop() { playing = false; oneShotEnd = 0; }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1)
        {
            if (clip != null) oneShotEnd = System.Math.Max(oneShotEnd, EngineHost.realTime + clip.length);
        }
    }

    public class AudioListener : Behaviour { }

    public class Camera : Behaviour { }

    public class Light : Behaviour
    {
        public float intensity = 1;
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// In this stub isPlaying stays true until Stop, while in Unity a system that does not loop
        /// stops playing by itself once it is done.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }
    public class MeshRenderer : Renderer { }
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Sprite : Object { }
}
