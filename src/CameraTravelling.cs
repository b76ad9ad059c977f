/*
 * Runs the level-intro camera pan: BeginTravel shows the travelling overlay with the stored level
 * name and starts per-frame movement, then two timers fade the text and stop the pan. After
 * stopping, the texts are destroyed, the other UI fades in, and GameController.instance.Begin is
 * called.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraTravelling : MonoBehaviour
{
    public static CameraTravelling instance;

    [Header("Dependencies")]
    public UI_Fader travellingUI;
    public UI_Fader travellingFader;
    public UI_Fader textsHolder;
    public Text levelName;
    public UI_Fader otherUI;

    [Header("Parameters")]
    public float speed;
    public Vector3 direction;
    public float timeBeforeFadeOutText;
    public float timeBeforeStoppingTravel;

    [Header("Constraints")]
    public bool isTravelling = false;

    private void Awake()
    {
        instance = this;
    }
    private void Update()
    {
        if (isTravelling)
        {
            // Scaled by deltaTime so the pan covers speed units per second along direction, in
            // local space since Translate defaults to Space.Self.
            Vector3 movement = direction * speed * Time.deltaTime;
            this.transform.Translate(movement);
        }
    }
    public void BeginTravel()
    {
        travellingUI.Alpha = 1f;
        otherUI.Alpha = 0f;
        levelName.text = PlayerPrefs.GetString("CurrentLevel");
        isTravelling = true;
        travellingFader.Alpha = 1f;
        textsHolder.Alpha = 0f;
        travellingFader.FadeOut(0.15f);
        textsHolder.FadeIn(0.25f);
        StartCoroutine(FadeOutText());
        StartCoroutine(StoppingTravel());
    }
    IEnumerator FadeOutText()
    {
        yield return new WaitForSeconds(timeBeforeFadeOutText);
        textsHolder.FadeOut(0.5f);
    }
    IEnumerator StoppingTravel()
    {
        yield return new WaitForSeconds(timeBeforeStoppingTravel);
        isTravelling = false;
        Destroy(textsHolder.gameObject);
        otherUI.FadeIn(1f);
        yield return new WaitForSeconds(1f);
        // Waits out the one-second UI fade-in before handing control to the game.
        GameController.instance.Begin();
    }
}
