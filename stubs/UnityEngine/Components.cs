// Stand-in for the Unity engine: AudioSource, Animator, Camera, Canvas, Renderer and
// RenderSettings. Nothing is rendered or played: state is kept, and sound and animation are logged.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        /// <summary>Logs "plays &lt;clip name&gt;".</summary>
        public void PlayOneShot(AudioClip clip) => Debug.Log("plays " + (clip == null ? "null" : clip.name));

        /// <summary>Logs "stops".</summary>
        public void Stop() => Debug.Log("stops");
    }

    public class Animator : Behaviour
    {
        /// <summary>Logs "&lt;object name&gt; fires &lt;trigger&gt;".</summary>
        public void SetTrigger(string name) => Debug.Log(gameObject.name + " fires " + name);
    }

    public class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
        public float depth { get; set; }
        public float orthographicSize { get; set; } = 5;
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1;
    }

    /// <summary>Not a Behaviour: it has its own enabled flag.</summary>
    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material sharedMaterial { get; set; }
    }

    public static class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static float fogStartDistance { get; set; }
        public static float fogEndDistance { get; set; } = 300;
    }
}
