// Stand-in for Unity's UnityEngine.Camera: pinhole projection from the camera position looking along +z (rotation ignored).
using System;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        /// <summary>
        /// Unlike Unity, which projects into this viewport rect, the projections below never read
        /// it.
        /// </summary>
        public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

        public float fieldOfView { get; set; } = 60f;

        float FocalLength
        {
            get { return Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            float depth = Mathf.Abs(d.z) < 1e-6f ? 1e-6f : d.z;
            float f = FocalLength;
            return new Vector3(Screen.width / 2f + f * d.x / depth, Screen.height / 2f + f * d.y / depth, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float f = FocalLength;
            Vector3 d = new Vector3((position.x - Screen.width / 2f) * position.z / f, (position.y - Screen.height / 2f) * position.z / f, position.z);
            return transform.position + d;
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float f = FocalLength;
            return new Ray(transform.position, new Vector3((position.x - Screen.width / 2f) / f, (position.y - Screen.height / 2f) / f, 1f));
        }
    }
}
