using UnityEngine;

/// <summary>
/// Holds the pause screen's menus. Only a loaded menu shows and takes clicks.
/// </summary>
public class UI_MenusSwitcher : MonoBehaviour
{
    public static UI_MenusSwitcher instance;

    public UI_Fader[] menus;

    void Awake()
    {
        instance = this;
    }

    public void DisableEach()
    {
        foreach (UI_Fader menu in menus)
        {
            menu.FadeOut (1);
            menu.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }

    public void LoadFirstOne()
    {
        menus[0].FadeIn (1);
        menus[0].GetComponent<CanvasGroup>().blocksRaycasts = true;
    }
}
