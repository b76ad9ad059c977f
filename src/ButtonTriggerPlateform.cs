/*
 * Freezes a moving platform while a Player- or Box-tagged collider stays in this trigger and
 * unfreezes it on exit, lowering the button mesh by 0.1 while pressed.
 */
using UnityEngine;

public class ButtonTriggerPlateform : MonoBehaviour
{
    public Transform button;
    public Transform plateformToActOn;
    

    [Header ("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;


    public bool isPushedDown = false;

	void OnTriggerStay (Collider col)
	{
		if (col.tag == "Player" || col.tag == "Box")
		{
			isPushedDown = true;
            button.localPosition = new Vector3 (0, -0.35f, 0);
		}
	}

	void OnTriggerExit (Collider col)
	{
		if (col.tag == "Player" || col.tag == "Box")
		{
			isPushedDown = false;
            button.localPosition = new Vector3 (0, -0.25f, 0);
		}
	}
	
	void Update () 
	{
        ActOnPlateform (isPushedDown);
	}

	/// <summary>
	/// Checks the platform for three movement components in a fixed order and sets isFrozen on the
	/// first one found; a platform with none of them is left untouched.
	/// </summary>
	void ActOnPlateform (bool status)
	{
        if (plateformToActOn.GetComponent<PlateformHorizontal>())
            plateformToActOn.GetComponent<PlateformHorizontal>().isFrozen = status;

        else if (plateformToActOn.GetComponent<PlateformVertical>())
            plateformToActOn.GetComponent<PlateformVertical>().isFrozen = status;

        else if (plateformToActOn.GetComponent<move_wait>())
            plateformToActOn.GetComponent<move_wait>().isFrozen = status;
	}
}
