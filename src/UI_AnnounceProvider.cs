/*
 * Shows one announcement at a time in three sizes. Each public method destroys any current panel
 * and stops its coroutine, then instantiates a prefab under this object. It fills the panel, fades
 * it in and slides it up from below. A coroutine then waits three seconds, fades and slides the
 * panel away, and destroys it one second later. current and process are shared by every method and
 * both coroutines, so a new announcement cancels the pending removal of the old one.
 */
using System.Collections;
using UnityEngine;

public class UI_AnnounceProvider : MonoBehaviour
{

    public enum SpritesNames { load, error, success };

    /// <summary>
    /// Set in Start, so any call made before this object's Start finds it null.
    /// </summary>
    public static UI_AnnounceProvider instance;
    
    public UI_AnnounceDisplayer small;
    public UI_AnnounceDisplayer medium;
    public UI_AnnounceDisplayer large;

    public UI_AnnounceDisplayer current;

    Coroutine process;

    void Start()
    {
        instance = this;
    }

    public void Small(string content, SpritesNames sprite)
    {
        // current is not cleared after a coroutine destroys the panel, but Unity's null comparison
        // treats destroyed objects as null, so this cleanup is then skipped.
        if (current != null)
        {
            StopCoroutine(process);
            Destroy(current.gameObject);
        }

        current = Instantiate(small, transform);
        current.SetContent(content);
        // The enum value is the sprite index: load 0, error 1, success 2.
        current.SetSprite((int)sprite);
        current.GetComponent<UI_Fader>().Alpha = 0;
        current.GetComponent<UI_Fader>().FadeIn(1.5f);
        // Starts 200 below the origin; MoveBy's +200 offset is relative to this start, so the
        // panel eases up to (0, 0).
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0, -200));
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5, new Vector2(0, 200));


        process = StartCoroutine(Delay(3));
    }

    public void Medium(string content)
    {
        if (current != null)
        {
            StopCoroutine(process);
            Destroy(current.gameObject);
        }

        current = Instantiate(medium, transform);
        current.SetContent(content);
        current.GetComponent<UI_Fader>().Alpha = 0;
        current.GetComponent<UI_Fader>().FadeIn(1);
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0, -500));
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5, new Vector2(0, 500));

        // After 3 seconds the panel is set to (0, 0) and slides toward (0, 500) while fading out.
        process = StartCoroutine(CustomDelay(3, new Vector2(0, 0), new Vector2(0, 500)));
    }

    public void Large(string title, string content)
    {
        if (current != null)
        {
            Destroy(current.gameObject);
            StopCoroutine(process);
        }

        current = Instantiate(large, transform);
        current.SetTitle(title);
        current.SetContent(content);
        current.GetComponent<UI_Fader>().Alpha = 0;
        current.GetComponent<UI_Fader>().FadeIn(1);
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0, -500));
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5, new Vector2(0, 500));

        process = StartCoroutine(CustomDelay(3, new Vector2(0, 0), new Vector2(0, 500)));
    }

    /// <summary>
    /// current is read after each wait, so the coroutine acts on whatever panel is current at that
    /// moment. Stopping it when a new announcement arrives keeps it from removing the replacement.
    /// </summary>
    IEnumerator CustomDelay(float lifeTime, Vector2 iniPos, Vector2 outPos)
    {
        yield return new WaitForSeconds(lifeTime);

        current.GetComponent<UI_Fader>().FadeOut(1);
        current.GetComponent<UI_AnchorAnimator>().SetPos(iniPos);
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5, outPos);
        yield return new WaitForSeconds(1);
        // Destruction comes one second after the fade starts.
        Destroy(current.gameObject);
    }

    IEnumerator Delay(float lifeTime)
    {
        yield return new WaitForSeconds(lifeTime);

        current.GetComponent<UI_Fader>().FadeOut(1.5f);
        current.GetComponent<UI_AnchorAnimator>().SetPos(new Vector2(0, 0));
        // Slides 200 down from (0, 0) while fading out over 1.5 seconds; the panel is destroyed
        // after one second.
        current.GetComponent<UI_AnchorAnimator>().MoveBy(5, new Vector2(0, -200));
        yield return new WaitForSeconds(1);
        Destroy(current.gameObject);
    }
}
