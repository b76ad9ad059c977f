/*
 * On start, applies any saved global volume to the AudioListener.
 */
using UnityEngine;

public class AudioGlobal : MonoBehaviour
{
    private void Start()
    {
        if (PlayerPrefs.HasKey("globalVolume")) AudioListener.volume = PlayerPrefs.GetFloat("globalVolume");
    }
}
