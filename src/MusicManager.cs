using UnityEngine;

/// <summary>
/// Loops one music track on its AudioSource: the menu track on the screens, the gameplay track in a
/// run. Nothing plays while music is off.
/// </summary>
public class MusicManager : MonoBehaviour {

    public static MusicManager Instance;

    public AudioClip[] tracks;
    public int UISoundIndex = 0;
    public int GamePlayIndex = 1;
    public bool music;

    AudioSource musicSource;

    void Awake()
    {
        Instance = this;
        musicSource = GetComponent<AudioSource>();
        musicSource.loop = true;
    }

    void Start()
    {
        music = GameConst.pref.Music;
        PlayTrack(UISoundIndex);
    }

    public void PlayTrack(int index)
    {
        musicSource.clip = tracks[index];
        SetVolume(1);
        Play();
    }

    public void Play()
    {
        if (music)
        {
            musicSource.Play();
        }
    }

    public void Stop()
    {
        musicSource.Stop();
    }

    public void SetVolume(float scale)
    {
        musicSource.volume = scale * GameConst.pref.Volume;
    }
}
