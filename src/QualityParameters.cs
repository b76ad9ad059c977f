/*
 * Keeps two dropdowns, graphics quality and image effects, in step with saved preferences and
 * applies them. On start it restores the saved dropdown values, applies both settings once, then
 * listens for changes. Each change saves the choice and applies it again. Image-effect changes
 * reach every PostProcessingBehaviour present at that moment.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;

public class QualityParameters : MonoBehaviour
{
    public static QualityParameters instance;


    public Dropdown qualityLevel;
    public Dropdown imageEffectLevel;


    void Start()
    {
        Debug.Log ("Started QualitySettings.");
        QualityParameters.instance = this;

        // Values are restored before listeners are added, so setting the dropdowns here does not
        // fire the save-and-apply handlers; the explicit calls below apply the settings instead.
        SetBaseValues();
        
        SetQualityLevel();
        SetImageEffectLevel();

        CreateListeners();
    }

    private void CreateListeners()
    {
        qualityLevel.onValueChanged.AddListener(delegate { SetQualityLevel(); });
        imageEffectLevel.onValueChanged.AddListener(delegate { SetImageEffectLevel(); });
    }

    private void SetBaseValues()
    {
        if (PlayerPrefs.HasKey ("qualityLevel"))
        {
            this.qualityLevel.value = PlayerPrefs.GetInt("qualityLevel");
        }
        if (PlayerPrefs.HasKey ("imageEffectLevel"))
        {
            this.imageEffectLevel.value = PlayerPrefs.GetInt ("imageEffectLevel");
        }
    }

    /// <summary>
    /// Maps the dropdown index to a quality level index: 0 gives 3, 1 gives 4, and anything higher
    /// gives 5.
    /// </summary>
    private void SetQualityLevel()
    {
        int i = 0;
        if (qualityLevel.value == 0)
            i = 3;
        else if (qualityLevel.value == 1)
            i = 4;
        else
            i = 5;

        PlayerPrefs.SetInt("qualityLevel", qualityLevel.value);
        PlayerPrefs.Save();

        QualitySettings.SetQualityLevel (i);
    }

    private void SetImageEffectLevel()
    {
        PlayerPrefs.SetInt("imageEffectLevel", imageEffectLevel.value);
        PlayerPrefs.Save();

        PostProcessingBehaviour[] ppb = FindObjectsOfType<PostProcessingBehaviour>();

        foreach (PostProcessingBehaviour x in ppb)
        {
            x.enabled = true;
            x.profile.fog.enabled = true;
            x.profile.antialiasing.enabled = true;
            x.profile.ambientOcclusion.enabled = true;
            x.profile.motionBlur.enabled = true;
            x.profile.colorGrading.enabled = true;
            x.profile.grain.enabled = true;
            x.profile.vignette.enabled = true;

            // Every effect is first switched on, then trimmed: 0 disables the whole behaviour, 1
            // turns off antialiasing, ambient occlusion and grain, and 2 or more keeps all of
            // them.
            switch (PlayerPrefs.GetInt("imageEffectLevel"))
            {
                case 0:
                    x.enabled = false;
                    continue;
                
                case 1:
                    x.profile.antialiasing.enabled = false;
                    x.profile.ambientOcclusion.enabled = false;
                    x.profile.grain.enabled = false;
                    continue;
                    
                case 2:
                default:
                    x.enabled = true;
                    continue;
            }
        }
    }
}
