/*
 * Plays sound-effect clips chosen by enum through a shared static instance, and sets its
 * AudioSource volume from the saved "effectVolume" preference, defaulting to 0.5.
 */
using UnityEngine;

public class AudioEffect : MonoBehaviour
{
    public enum Names
    {
        jumpSound,
        groundSound,
        switcherOrTriggerSound
    }
    public static AudioEffect instance;
    private AudioSource source;
    /// <summary>
    /// Ordered to match Names, since each enum value's integer is the index, so jumpSound plays
    /// clips[0].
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
        // SetVolume can run before Start when called from SettingsAudio, so the AudioSource is
        // fetched here if still unset.
        if (source == null)
        {
            source = GetComponent<AudioSource>();
        }

        if (PlayerPrefs.HasKey("effectVolume")) source.volume = PlayerPrefs.GetFloat("effectVolume");
        else source.volume = 0.5f;
    }
}
