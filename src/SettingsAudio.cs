/*
 * Binds four volume sliders to saved preferences: on start it loads stored values into the
 * sliders, then writes each slider value back and pushes it to the listener and to every
 * AudioMusic, AudioEffect and AudioInterface in the scene. Listeners added afterwards repeat the
 * save-and-apply for a single channel whenever its slider moves.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsAudio : MonoBehaviour
{
    public static SettingsAudio instance;
    public Slider globalVolume;
    public Slider musicVolume;
    public Slider effectVolume;
    public Slider interfaceVolume;
    private void Start()
    {
        Debug.Log("Started AudioSettings.");
        instance = this;
        // Loading must come before the Set calls, because each Set writes the slider's current
        // value and would otherwise overwrite saved preferences with slider defaults.
        SetBaseValues();
        SetGlobalVolume();
        SetMusicVolume();
        SetEffectVolume();
        SetInterfaceVolume();
        // Listeners are added last, so filling the sliders during startup triggers no extra saves.
        CreateListeners();
    }
    private void CreateListeners()
    {
        globalVolume.onValueChanged.AddListener((value) => {
            SetGlobalVolume();
        });
        musicVolume.onValueChanged.AddListener((value) => {
            SetMusicVolume();
        });
        effectVolume.onValueChanged.AddListener((value) => {
            SetEffectVolume();
        });
        interfaceVolume.onValueChanged.AddListener((value) => {
            SetInterfaceVolume();
        });
    }
    private void SetBaseValues()
    {
        if (PlayerPrefs.HasKey("globalVolume")) globalVolume.value = PlayerPrefs.GetFloat("globalVolume");
        if (PlayerPrefs.HasKey("musicVolume")) musicVolume.value = PlayerPrefs.GetFloat("musicVolume");
        if (PlayerPrefs.HasKey("effectVolume")) effectVolume.value = PlayerPrefs.GetFloat("effectVolume");
        if (PlayerPrefs.HasKey("interfaceVolume")) interfaceVolume.value = PlayerPrefs.GetFloat("interfaceVolume");
    }
    private void SetGlobalVolume()
    {
        PlayerPrefs.SetFloat("globalVolume", globalVolume.value);
        PlayerPrefs.Save();
        AudioListener.volume = PlayerPrefs.GetFloat("globalVolume");
    }
    private void SetMusicVolume()
    {
        PlayerPrefs.SetFloat("musicVolume", musicVolume.value);
        PlayerPrefs.Save();
        // Each component re-reads musicVolume from PlayerPrefs in its own SetVolume, which is why
        // the value is saved first.
        AudioMusic[] audios = GameObject.FindObjectsOfType<AudioMusic>();
        foreach (AudioMusic a in audios) a.SetVolume();
    }
    private void SetEffectVolume()
    {
        PlayerPrefs.SetFloat("effectVolume", effectVolume.value);
        PlayerPrefs.Save();
        AudioEffect[] audios = GameObject.FindObjectsOfType<AudioEffect>();
        foreach (AudioEffect a in audios) a.SetVolume();
    }
    private void SetInterfaceVolume()
    {
        PlayerPrefs.SetFloat("interfaceVolume", interfaceVolume.value);
        PlayerPrefs.Save();
        AudioInterface[] audios = GameObject.FindObjectsOfType<AudioInterface>();
        foreach (AudioInterface a in audios) a.SetVolume();
    }
}
