// Stand-in of the Unity engine (not Unity's code): camera, renderer, canvas group and audio, none
// of which draws or sounds; they keep the state the scripts read back.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Orthographic, 16:9.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;

        internal bool Sees(Vector3 p) =>
            System.Math.Abs(p.x - transform.position.x) <= orthographicSize * 16 / 9 && System.Math.Abs(p.y - transform.position.y) <= orthographicSize;
    }

    public class Renderer : Component
    {
        public Material material;

        /// <summary>While the object is active and its position lies in an active camera's view.</summary>
        public bool isVisible => gameObject.activeInHierarchy && FindObjectsOfType<Camera>().Any(c => c.enabled && c.Sees(transform.position));
    }

    /// <summary>A blank placeholder.</summary>
    public class Material : Object { }

    /// <summary>A blank placeholder.</summary>
    public class Sprite : Object { }

    /// <summary>A blank placeholder: it holds no sound.</summary>
    public class AudioClip : Object { }

    public class CanvasGroup : Behaviour
    {
        float value = 1;

        public float alpha { get => value; set => this.value = System.Math.Clamp(value, 0f, 1f); }
        public bool blocksRaycasts = true;
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool isPlaying { get; private set; }
        /// <summary>Stand-in: every clip PlayOneShot played, in order.</summary>
        public List<AudioClip> played = new List<AudioClip>();

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip) => played.Add(clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }
}
