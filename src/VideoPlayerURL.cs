using UnityEngine;

[RequireComponent(typeof(UnityEngine.Video.VideoPlayer))]
public class VideoPlayerURL : MonoBehaviour
{
    [Header("Video URL (must be direct .mp4, .webm, etc.)")]
    public string videoUrl = "https://yourdomain.com/video.mp4";

    private UnityEngine.Video.VideoPlayer videoPlayer;

    void Awake()
    {
        videoPlayer = GetComponent<UnityEngine.Video.VideoPlayer>();
        videoPlayer.source = UnityEngine.Video.VideoSource.Url;
        // The URL is read once here, so changing videoUrl after Awake has no effect.
        videoPlayer.url = videoUrl;
        videoPlayer.playOnAwake = false;
        videoPlayer.isLooping = true;
        // Keep the first frame decoded so we can play without a black flash
        videoPlayer.waitForFirstFrame = true;
        // Ensure audio is routed through the Unity audio system so it can be heard
        videoPlayer.audioOutputMode = UnityEngine.Video.VideoAudioOutputMode.AudioSource;

        // Ensure an AudioSource exists for video audio output
        if (!TryGetComponent<AudioSource>(out _))
        {
            gameObject.AddComponent<AudioSource>();
        }
        videoPlayer.SetTargetAudioSource(0, GetComponent<AudioSource>());
    }

    void Start()
    {
        PlayVideo();
    }

    public void PlayVideo()
    {
        videoPlayer.prepareCompleted -= OnVideoPrepared;
        videoPlayer.prepareCompleted += OnVideoPrepared;
        videoPlayer.Prepare();
    }

    void OnVideoPrepared(UnityEngine.Video.VideoPlayer vp)
    {
        Debug.Log("Video ready! Playing...");
        vp.Play();
    }

    void Update()
    {
        // Toggle play/pause with Space
        if (Input.GetKeyDown(KeyCode.Space))
        {
            // Space can start playback before preparation finishes; Play then prepares on its own.
            if (videoPlayer.isPlaying)
                videoPlayer.Pause();
            else
                videoPlayer.Play();
        }
    }
}
