/*
 * Plays music clips chosen by enum through a shared static instance, and sets its AudioSource
 * volume from the saved "musicVolume" preference, defaulting to 0.5.
 */
using UnityEngine;

public class AudioMusic : MonoBehaviour
{
    public enum Names
    {
        menu_1,
        menu_2,
        menu_3,
        game_1,
        game_2,
        game_3,
        game_4,
        game_5,
        game_6
    }
    public static AudioMusic instance;
    private AudioSource source;
    /// <summary>
    /// Ordered to match Names: menu_1 is clips[0] and game_6 is clips[8].
    /// </summary>
    public AudioClip[] clips;
    private void Start()
    {
        source = GetComponent<AudioSource>();
        instance = this;
        SetVolume();
    }
    /// <summary>
    /// Clips play as one-shots, so nothing loops or stops a track already playing.
    /// </summary>
    public void PlayOneShot(Names index)
    {
        source.PlayOneShot(clips[(int)index]);
    }

    public void SetVolume()
    {
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("musicVolume")) source.volume = PlayerPrefs.GetFloat("musicVolume");
        else source.volume = 0.5f;
    }
}
