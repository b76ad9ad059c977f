/*
 * Shows or hides a target object depending on whether a Player- or Box-tagged collider is resting
 * in this trigger. While pressed, the button mesh is lowered, and the state is applied again every
 * frame.
 */
using UnityEngine;

public class ButtonDisableObject : MonoBehaviour 
{
	public Transform button;
	public Transform objectToActOn;

    public bool disableOnPush;

	public bool isPushedDown = false;

    [Header ("Audio")]
    public AudioClip pushDownSound;
    public AudioClip pushUpSound;
    public AudioSource audioSource;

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
        ActOnObject (isPushedDown);
	}

	/// <summary>
	/// With disableOnPush set, pressing hides the target and releasing shows it; otherwise it is
	/// the reverse.
	/// </summary>
	void ActOnObject (bool status)
	{
		if (disableOnPush)
		objectToActOn.gameObject.SetActive(!status);

		else
		objectToActOn.gameObject.SetActive(status);
	}
}
