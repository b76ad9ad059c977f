/*
 * A latching switch: each entry by a "Player" or "Box" collider flips isPushedDown, moves the
 * visible switcher between two heights and plays a sound. Update applies the state to
 * objectToActOn every frame: active while pushed, or the reverse when disableOnPush is set.
 */
using UnityEngine;

public class SwitchDisableObject : MonoBehaviour
{

    public Transform switcher; //The actual object
    public Transform objectToActOn;
    public bool disableOnPush;

    [Header("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

    public bool isPushedDown = false;

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player" || col.tag == "Box")
        {
            if (!isPushedDown)
            {
                isPushedDown = true;

                // -0.35 is the pressed height and -0.25 the raised one, both local to the
                // switcher's parent.
                switcher.localPosition = new Vector3(0, -0.35f, 0);
            }
            else
            {
                isPushedDown = false;

                switcher.localPosition = new Vector3(0, -0.25f, 0);
            }

            GetComponentInChildren<AudioEffect>().PlayOneShot(AudioEffect.Names.switcherOrTriggerSound);
        }
    }

    void Update()
    {
        // Reapplied every frame, so this overrides any change made elsewhere to objectToActOn's
        // active state.
        ActOnObject(isPushedDown);
    }

    void ActOnObject(bool status)
    {
        if (disableOnPush) objectToActOn.gameObject.SetActive(!status);
        else objectToActOn.gameObject.SetActive(status);
    }

}
