using UnityEngine;

/// <summary>
/// Plays one-shot sound effects through MyMultiAudioSource, only while sfx is on, at the clip
/// volume times the saved volume.
/// </summary>
public class SoundManager : MonoBehaviour {

    public static SoundManager Instance;

    void Awake()
    {
        Instance = this;
    }

    public void Play(AudioClip clip)
    {
        Play(clip, 1f, 1f);
    }

    public void Play(AudioClip clip, float volume, float pitch)
    {
        if (GameConst.pref.Sfx)
        {
            MyMultiAudioSource.Play(clip, volume * GameConst.pref.Volume, pitch);
        }
    }

    public void PlayStateClip(AudioClip clip)
    {
        Play(clip);
    }
}
