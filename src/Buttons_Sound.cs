/*
 * On start, hooks every Button found in the scene to play baseClip through this object's
 * AudioSource; buttons created later are not hooked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buttons_Sound : MonoBehaviour
{
    public AudioSource source;
    public AudioClip baseClip;
    private void Start()
    {
		source = GetComponent<AudioSource>();
        Button[] buttons = GameObject.FindObjectsOfType<Button>();
        foreach(Button b in buttons)
        {
            b.onClick.AddListener(() => {
                PlaySound(baseClip);
            });
        }
    }
    public void PlaySound(AudioClip clip)
    {
        source.PlayOneShot(clip);
    }
}
