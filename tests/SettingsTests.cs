/*
 * Tests the audio components, volume sliders, quality dropdowns and button click sound. Helpers
 * make named clips, components sharing a game object with an AudioSource, and preset sliders. Each
 * test saves preferences first, then takes one 0.02 s step so the components read them. It then
 * changes controls and checks that the audio sources, listener, quality level and post-processing
 * profile follow at once, and that the change is saved.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : EngineTest
{
    /// <summary>
    /// Clips are named Clip 0 to Clip count-1, so a played clip can be matched to its index.
    /// </summary>
    static AudioClip[] Clips(int count) => Enumerable.Range(0, count).Select(i => new AudioClip { name = "Clip " + i }).ToArray();

    /// <summary>
    /// The AudioSource is created with the game object, so it already exists when T is added.
    /// </summary>
    static T Audio<T>() where T : Component => new GameObject(typeof(T).Name, typeof(AudioSource)).AddComponent<T>();

    static Slider Slider(float value)
    {
        var slider = new GameObject("Slider").AddComponent<Slider>();
        slider.value = value;
        return slider;
    }

    [Fact]
    public void AudioPlaysClipsByNameAtSavedOrDefaultVolume()
    {
        // Only music and global volume are saved here, so effect and interface use the 0.5 and
        // 0.75 asserted below.
        PlayerPrefs.SetFloat("musicVolume", 0.2f);
        PlayerPrefs.SetFloat("globalVolume", 0.3f);
        var effect = Audio<AudioEffect>();
        effect.clips = Clips(3);
        var music = Audio<AudioMusic>();
        music.clips = Clips(9);
        var ui = Audio<AudioInterface>();
        ui.clips = Clips(3);
        new GameObject("Listener").AddComponent<AudioGlobal>();
        Engine.Step(0.02f);

        Assert.Equal(0.5f, effect.GetComponent<AudioSource>().volume);
        Assert.Equal(0.2f, music.GetComponent<AudioSource>().volume);
        Assert.Equal(0.75f, ui.GetComponent<AudioSource>().volume);
        Assert.Equal(0.3f, AudioListener.volume);

        // Each name picks a clip by position: switcherOrTriggerSound gives index 2, game_1 gives 3
        // and press_1 gives 1. Single shows that each call plays exactly one clip.
        AudioEffect.instance.PlayOneShot(AudioEffect.Names.switcherOrTriggerSound);
        AudioMusic.instance.PlayOneShot(AudioMusic.Names.game_1);
        AudioInterface.instance.PlayOneShot(AudioInterface.Names.press_1);
        Assert.Same(effect.clips[2], effect.GetComponent<AudioSource>().played.Single());
        Assert.Same(music.clips[3], music.GetComponent<AudioSource>().played.Single());
        Assert.Same(ui.clips[1], ui.GetComponent<AudioSource>().played.Single());
    }

    [Fact]
    public void AudioSlidersShowSavedVolumesAndApplyMovedOnes()
    {
        PlayerPrefs.SetFloat("musicVolume", 0.2f);
        var settings = new GameObject("Settings").AddComponent<SettingsAudio>();
        // All sliders start at 1. After the step the music slider shows the saved 0.2, and the
        // unsaved effectVolume reads back as 1.
        settings.globalVolume = Slider(1);
        settings.musicVolume = Slider(1);
        settings.effectVolume = Slider(1);
        settings.interfaceVolume = Slider(1);
        AudioSource music = Audio<AudioMusic>().GetComponent<AudioSource>();
        AudioSource effect = Audio<AudioEffect>().GetComponent<AudioSource>();
        AudioSource ui = Audio<AudioInterface>().GetComponent<AudioSource>();
        Engine.Step(0.02f);

        Assert.Equal(0.2f, settings.musicVolume.value);
        Assert.Equal(0.2f, music.volume);
        Assert.Equal(1f, PlayerPrefs.GetFloat("effectVolume"));

        // Setting a slider value takes effect without a step: the listener, the saved music
        // preference and each source's volume change at once.
        settings.globalVolume.value = 0.4f;
        settings.musicVolume.value = 0.6f;
        settings.effectVolume.value = 0.7f;
        settings.interfaceVolume.value = 0.8f;
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.6f, PlayerPrefs.GetFloat("musicVolume"));
        Assert.Equal(0.6f, music.volume);
        Assert.Equal(0.7f, effect.volume);
        Assert.Equal(0.8f, ui.volume);
    }

    [Fact]
    public void QualityDropdownsShowSavedChoicesAndApplyChanges()
    {
        // Saved choice 1 selects dropdown index 1 and engine quality level 4; index 2 gives level
        // 5. In both cases the engine level is the index plus 3.
        PlayerPrefs.SetInt("qualityLevel", 1);
        var quality = new GameObject("Quality").AddComponent<QualityParameters>();
        quality.qualityLevel = new GameObject("Quality level").AddComponent<Dropdown>();
        quality.imageEffectLevel = new GameObject("Image effects").AddComponent<Dropdown>();
        var effects = new GameObject("Camera").AddComponent<PostProcessingBehaviour>();
        // The profile is kept so the checks below inspect the same instance the dropdown changes.
        PostProcessingProfile profile = effects.profile;
        Engine.Step(0.02f);

        Assert.Equal(1, quality.qualityLevel.value);
        Assert.Equal(4, QualitySettings.GetQualityLevel());
        // With no imageEffectLevel saved, the behaviour starts disabled. Level 1 enables it with
        // fog, motion blur, colour grading and vignette. Antialiasing, ambient occlusion and grain
        // only come on at level 2.
        Assert.False(effects.enabled);

        quality.qualityLevel.value = 2;
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(2, PlayerPrefs.GetInt("qualityLevel"));

        quality.imageEffectLevel.value = 1;
        Assert.True(effects.enabled);
        Assert.False(profile.antialiasing.enabled || profile.ambientOcclusion.enabled || profile.grain.enabled);
        Assert.True(profile.fog.enabled && profile.motionBlur.enabled && profile.colorGrading.enabled && profile.vignette.enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("imageEffectLevel"));

        quality.imageEffectLevel.value = 2;
        Assert.True(profile.antialiasing.enabled && profile.ambientOcclusion.enabled && profile.grain.enabled);
    }

    [Fact]
    public void EveryButtonPlaysTheClick()
    {
        var buttons = new[] { new GameObject("Play").AddComponent<Button>(), new GameObject("Quit").AddComponent<Button>() };
        var sound = new GameObject("Buttons sound", typeof(AudioSource)).AddComponent<Buttons_Sound>();
        sound.baseClip = new AudioClip();
        // Both buttons exist before the step. Each click then plays baseClip once on sound.source,
        // giving two entries in the played list.
        Engine.Step(0.02f);

        foreach (Button button in buttons) button.onClick.Invoke();
        Assert.Equal(new[] { sound.baseClip, sound.baseClip }, sound.source.played);
    }
}
