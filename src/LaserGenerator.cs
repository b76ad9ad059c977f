/*
 * Toggles a laser object each time a collider tagged "Player" enters this trigger, swapping the
 * material and playing the on or off clip to match. Start forces the off state whatever isEnabled
 * was set to in the inspector.
 */
using UnityEngine;

public class LaserGenerator : MonoBehaviour
{
    [Header("Materials")]
    public Material disabled;
    public Material enabled;
    [Header("Dependencies")]
    public GameObject laser;
    public AudioSource audioSource;
    public AudioClip onClip;
    public AudioClip offClip;
    public bool isEnabled = false;

    void Start()
    {
        GetComponent<Renderer>().material = disabled;
        laser.SetActive(false);
        isEnabled = false;
    }

    public void DisableGenerator()
    {
        GetComponent<Renderer>().material = disabled;
        isEnabled = false;
        laser.SetActive(false);
        audioSource.PlayOneShot(offClip);
    }

    public void EnableGenerator()
    {
        GetComponent<Renderer>().material = enabled;
        isEnabled = true;
        laser.SetActive(true);
        audioSource.PlayOneShot(onClip);
    }

    /// <summary>
    /// OnTriggerEnter fires once per entry, so each entry causes exactly one toggle, however long
    /// the player stays inside.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            if (isEnabled)
            {
                DisableGenerator();
            }
            else
            {
                EnableGenerator();
            }
        }

    }
}
