using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a time on its Text as minutes and seconds, truncated: 125.7 s shows "02 : 05".
/// </summary>
[RequireComponent(typeof(Text))]
public class UI_Timer : MonoBehaviour
{
    public Text timeText;

    void Awake()
    {
        timeText = GetComponent<Text>();
    }

    public void DisplaysTime(float seconds)
    {
        timeText.text = Mathf.Floor (seconds/60).ToString ("00") + " : " + Mathf.Floor (seconds%60).ToString ("00");
    }
}
