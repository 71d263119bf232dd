// Stand-in for Unity's UnityEngine.Quaternion: here just a holder of euler angles in degrees.
namespace UnityEngine
{
    public struct Quaternion
    {
        public Vector3 eulerAngles { get; set; }

        public static Quaternion Euler(Vector3 euler)
        {
            return new Quaternion { eulerAngles = euler };
        }
    }
}
