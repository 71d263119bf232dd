// Stand-in for Unity's asset types Material, Texture, Texture2D, Sprite, Mesh and AudioClip: plain shared holders.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;

        public Texture mainTexture { get; set; }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
    }

    public class Mesh : Object
    {
    }

    public class AudioClip : Object
    {
    }
}
