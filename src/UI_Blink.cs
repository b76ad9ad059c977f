/*
 * Blinks a UI element by looping fades on the attached UI_Fader: MakeEnabled starts the Fade
 * coroutine, which fades in from zero alpha, waits, fades out, waits, then calls Generate to start
 * the next cycle.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(UI_Fader))]
public class UI_Blink : MonoBehaviour
{

    UI_Fader fader;
    public float fadeSpeed;
    public float inTime;
    public float outTime;
    public bool autoStart = false;
    public bool isActive = false;
    Coroutine blink;

    // Use this for initialization
    void Start()
    {
        fader = GetComponent<UI_Fader>();

        if (autoStart)
        {
            MakeEnabled();
        }
    }

    public void MakeEnabled()
    {
        isActive = true;
        // A cycle still running is stopped first, so only one blink loop runs.
        if (blink != null)
            StopCoroutine(blink);
        Generate();
    }

    public void MakeDisabled()
    {
        isActive = false;
        StopCoroutine(Fade());
    }

    void Generate()
    {
        if (isActive)
            blink = StartCoroutine(Fade());
        else
            StopCoroutine(Fade());
    }

    IEnumerator Fade()
    {
        fader.Alpha = 0f;
        fader.FadeIn(fadeSpeed);
        // Fade-in time is 1 + inTime seconds, e.g. inTime 2 holds for 3 seconds.
        yield return new WaitForSeconds(1f + inTime);
        fader.FadeOut(fadeSpeed);
        yield return new WaitForSeconds(0.5f + outTime);
        // Loops only while isActive is true, so clearing it ends blinking after the current cycle.
        Generate();
    }
}
