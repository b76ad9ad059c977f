using UnityEngine;

[RequireComponent(typeof(CanvasGroup))]
public class UI_Fader : MonoBehaviour {

    public CanvasGroup cg;
    public bool fadeAtStart;
    public bool isFadingIn = false;
    public bool isFadingOut = false;
    public float fadeSpeed = 0;

    void Awake()
    {
        cg = GetComponent<CanvasGroup>();
    }
    void Start()
    {
        cg = GetComponent<CanvasGroup>();
        // Starts hidden and fades in at speed 1.
        if(fadeAtStart)
        {
            cg.alpha = 0f;
            FadeIn(1f);
        }
    }

    public float Alpha
    {
        get
        {
            return cg.alpha;
        }
        set
        {
            cg.alpha = value;
        }
    }
    // Call this function from any other script to start the fade in
    public void FadeIn(float speed)
    {
        if (isFadingIn) // Ignore a new call if the alpha is already in the process of fading in, remove to create spamable menus
            return;

        fadeSpeed = speed;
        // Clearing the opposite flag makes the newest direction win, so Update never runs both.
        isFadingOut = false;
        isFadingIn = true;
    }

    // Call this function from any other script to start the fade out
    public void FadeOut(float speed)
    {
        if (isFadingOut) // Ignore a new call if the alpha is already in the process of fading out, remove this to create spamable menus
            return;

        fadeSpeed = speed;
        isFadingIn = false;
        isFadingOut = true;
    }

    // Alpha editor
    void Update()
    {
        if (isFadingIn)
        {
            // Fading in ends only when alpha reads exactly 1.
            if (cg.alpha != 1f)
            {
                // Steps per frame by the fixed timestep: speed 1 with a 0.02 step reaches full
                // alpha after 50 frames.
                cg.alpha += fadeSpeed * Time.fixedDeltaTime;
            }
            else
            {
                isFadingIn = false;
            }
        }

        if (isFadingOut)
        {
            if (cg.alpha != 0f)
            {
                cg.alpha -= fadeSpeed * Time.fixedDeltaTime;
            }
            else
            {
                isFadingOut = false;
            }
        }
    }
}
