// A plain stand-in for part of the Unity engine, which can't run here: the camera, sound, UI image
// and TextMeshPro text, which hold their values for the host to show.
using UnityEngine.Events;

namespace UnityEngine
{
    public sealed class Camera : Component
    {
        public float fieldOfView { get; set; } = 60f;
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Component
    {
        /// <summary>
        /// There is no sound device, so the clip's name goes to the log.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
            Debug.Log(clip.name);
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction listeners;

        public void AddListener(UnityAction call) => listeners += call;

        public void Invoke() => listeners?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color { get; set; }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text { get; set; } = "";

        public void SetText(string sourceText) => text = sourceText;
    }
}
