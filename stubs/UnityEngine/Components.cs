// Stand-in for Unity's plain components Renderer, MeshFilter, Rigidbody, Collider, AudioSource, CanvasGroup and Canvas.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material { get; set; }
    }

    public class MeshFilter : Component
    {
        public Mesh mesh { get; set; }
    }

    public class Rigidbody : Component
    {
        public bool useGravity { get; set; } = true;

        public bool isKinematic { get; set; }

        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }
    }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }

        public float pitch { get; set; } = 1f;

        public float volume { get; set; } = 1f;

        public bool mute { get; set; }

        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only sets the flag, which nothing here clears; in Unity isPlaying turns false once the
        /// clip ends.
        /// </summary>
        public void Play()
        {
            isPlaying = true;
        }
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }

    public sealed class Canvas : Behaviour
    {
        public float scaleFactor { get; set; } = 1f;
    }
}
