/*
 * Toggles a switch when an object tagged Player or Box enters its trigger, moving the switcher
 * model down or back up and playing a sound through a child AudioEffect. Update then copies the
 * state to the target platform's isFrozen flag each frame.
 */
using UnityEngine;

public class SwitchTriggerPlateform : MonoBehaviour
{
    //Inspector
    public Transform switcher;
    public Transform plateformToActOn;

    //Audio
    [Header("Audio")]
    public AudioClip pushDownSound, pushUpSound;
    public AudioSource audioSource;

    //Unity
    public bool isPushedDown = false;

    void OnTriggerEnter(Collider col)
    {
        // Exits are not handled, so the switch keeps its state until the next entry toggles it
        // back.
        if (col.tag == "Player" || col.tag == "Box")
        {
            if (!isPushedDown)
            {
                isPushedDown = true;
                // While pressed, the switcher sits 0.1 lower than its raised local Y of -0.25.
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
        ActOnPlateform(isPushedDown);
    }

    void ActOnPlateform(bool status)
    {
        // Only the first component found is set, checked in this order; if none is present,
        // nothing changes.
        if (plateformToActOn.GetComponent<PlateformHorizontal>())
            plateformToActOn.GetComponent<PlateformHorizontal>().isFrozen = status;

        else if (plateformToActOn.GetComponent<PlateformVertical>())
            plateformToActOn.GetComponent<PlateformVertical>().isFrozen = status;

        else if (plateformToActOn.GetComponent<move_wait>())
            plateformToActOn.GetComponent<move_wait>().isFrozen = status;
    }
}
