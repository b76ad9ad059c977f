/*
 * Plays interface clips chosen by enum through a shared static instance, and sets its AudioSource
 * volume from the saved "interfaceVolume" preference, defaulting to 0.75.
 */
using UnityEngine;

public class AudioInterface : MonoBehaviour
{
    public enum Names
    {
        build,
        press_1,
        press_2
    }
    public static AudioInterface instance;
    private AudioSource source;
    /// <summary>
    /// Ordered to match Names, so build plays clips[0] and press_2 plays clips[2].
    /// </summary>
    public AudioClip[] clips;
    private void Start()
    {
        source = GetComponent<AudioSource>();
        instance = this;
        SetVolume();
    }
    public void PlayOneShot(Names index)
    {
        source.PlayOneShot(clips[(int)index]);
    }

    public void SetVolume()
    {
        // Fetches the AudioSource here in case SettingsAudio calls this before Start.
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("interfaceVolume")) source.volume = PlayerPrefs.GetFloat("interfaceVolume");
        else source.volume = 0.75f;
    }
}
