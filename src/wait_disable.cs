/*
 * A momentary button: while a "Player" or "Box" collider stays in the trigger, isPushedDown is
 * true and the button sits lowered. On exit the button rises and a countdown of wait seconds
 * starts. Update applies the state to objectToActOn only after the countdown has run out, so a
 * release takes effect wait seconds late.
 */
using UnityEngine;

public class wait_disable : MonoBehaviour {
    
    public Transform button; //The actual object
    public Transform objectToActOn;
    public bool disableOnPush;

    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

    private float current_wait;

    public bool isPushedDown = false;
    public float wait = 0;

    void OnTriggerStay(Collider col)
    {
        if (col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = true;
            button.localPosition = new Vector3(0, -0.35f, 0);

        }
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag == "Player" || col.tag == "Box")
        {
            isPushedDown = false;
            button.localPosition = new Vector3(0, -0.25f, 0);
            // The countdown starts only on exit; during it, ActOnObject returns early, so a new
            // press is not applied until the countdown ends.
            current_wait = wait;
        }
    }

    void Update()
    {
        ActOnObject(isPushedDown);
    }


    void ActOnObject(bool status)
    {
        if (current_wait > 0)
        {
            current_wait -= Time.deltaTime;
            return;
        }
        // Active while pressed, or the reverse when disableOnPush is set.
        if (disableOnPush) objectToActOn.gameObject.SetActive(!status);    
        else objectToActOn.gameObject.SetActive(status);
    }
}
