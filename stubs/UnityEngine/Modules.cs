// A stand-in for the Unity engine: scenes, video and UI. There are no scene files, and nothing is
// downloaded, decoded or drawn.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        static Scene active = new Scene { name = "Level1" };

        public static Scene GetActiveScene() => active;

        // Every object of the current level is unloaded at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.objects.ForEach(Object.Destroy);
            active.name = sceneName;
        }
    }
}

namespace UnityEngine.Video
{
    public enum VideoSource
    {
        VideoClip,
        Url
    }

    public enum VideoAudioOutputMode
    {
        None,
        AudioSource,
        Direct
    }

    public class VideoPlayer : Component
    {
        public delegate void EventHandler(VideoPlayer source);

        public event EventHandler prepareCompleted;

        public VideoSource source;
        public string url;
        public bool isLooping;
        public bool playOnAwake = true;
        public bool waitForFirstFrame;
        public VideoAudioOutputMode audioOutputMode;
        public bool isPrepared;
        public bool isPlaying;
        readonly Dictionary<ushort, AudioSource> targets = new Dictionary<ushort, AudioSource>();

        public void Prepare()
        {
            // Unity prepares in the background and raises prepareCompleted later; here Prepare
            // finishes at once and raises it before returning.
            isPrepared = true;
            prepareCompleted?.Invoke(this);
        }

        public void Play() => isPlaying = true;

        public void Pause() => isPlaying = false;

        public void SetTargetAudioSource(ushort trackIndex, AudioSource source) => targets[trackIndex] = source;

        public AudioSource GetTargetAudioSource(ushort trackIndex) => targets.GetValueOrDefault(trackIndex);
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float minValue;
        public float maxValue = 1f;
        float current;

        public float value
        {
            get { return current; }
            set { current = System.Math.Clamp(value, minValue, maxValue); }
        }
    }
}
