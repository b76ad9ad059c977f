using UnityEngine;

/// <summary>
/// Holds the pause screen's panels, which its menus open.
/// </summary>
public class UI_PanelsHolder : MonoBehaviour
{
    public static UI_PanelsHolder instance;

    public UI_Fader[] panels;

    void Awake()
    {
        instance = this;
    }

    public void DisableEach()
    {
        foreach (UI_Fader panel in panels)
        {
            panel.FadeOut (1);
            panel.GetComponent<CanvasGroup>().blocksRaycasts = false;
        }
    }
}
