// Stand-in for Unity's UnityEngine.Transform and RectTransform: hierarchy plus position (no rotation/scale composition).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        Vector3 euler;

        public Vector3 localPosition { get; set; }

        public Vector3 localScale { get; set; } = Vector3.one;

        public Transform parent
        {
            get { return parentTransform; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return children.Count; }
        }

        public Vector3 position
        {
            // World position is only the sum of local positions up the chain; unlike Unity, parent
            // rotation and scale play no part.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z)); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(euler); }
            set { eulerAngles = value.eulerAngles; }
        }

        public void SetParent(Transform newParent)
        {
            SetParent(newParent, true);
        }

        public void SetParent(Transform newParent, bool worldPositionStays)
        {
            bool wasActive = gameObject.activeInHierarchy;
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            if (worldPositionStays)
            {
                position = world;
            }
            Engine.ActivationChanged(wasActive, gameObject.activeInHierarchy);
        }

        public Transform Find(string path)
        {
            Transform current = this;
            foreach (string part in path.Split('/'))
            {
                Transform next = null;
                foreach (Transform child in current.children)
                {
                    if (child.name == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                {
                    return null;
                }
                current = next;
            }
            return current;
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetSiblingIndex(int index)
        {
            // A root object is left where it is, where Unity would reorder it among the scene's
            // root objects.
            if (parentTransform == null)
            {
                return;
            }
            List<Transform> siblings = parentTransform.children;
            siblings.Remove(this);
            siblings.Insert(Mathf.Clamp(index, 0, siblings.Count), this);
        }

        public void Rotate(Vector3 eulers)
        {
            eulerAngles = euler + eulers;
        }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            float flat = (float)Math.Sqrt(direction.x * direction.x + direction.z * direction.z);
            float pitch = -Mathf.Atan2(direction.y, flat) * Mathf.Rad2Deg;
            float yaw = Mathf.Atan2(direction.x, direction.z) * Mathf.Rad2Deg;
            eulerAngles = new Vector3(pitch, yaw, 0f);
        }

        public IEnumerator GetEnumerator()
        {
            return new List<Transform>(children).GetEnumerator();
        }

        static float Wrap(float angle)
        {
            angle %= 360f;
            return angle < 0f ? angle + 360f : angle;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);

        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public void GetWorldCorners(Vector3[] fourCorners)
        {
            // Corners assume a centred pivot and ignore anchors, rotation and scale, unlike
            // Unity's corners built from the rect and pivot.
            Vector3 p = position;
            float halfWidth = sizeDelta.x / 2f;
            float halfHeight = sizeDelta.y / 2f;
            fourCorners[0] = new Vector3(p.x - halfWidth, p.y - halfHeight, p.z);
            fourCorners[1] = new Vector3(p.x - halfWidth, p.y + halfHeight, p.z);
            fourCorners[2] = new Vector3(p.x + halfWidth, p.y + halfHeight, p.z);
            fourCorners[3] = new Vector3(p.x + halfWidth, p.y - halfHeight, p.z);
        }
    }
}
