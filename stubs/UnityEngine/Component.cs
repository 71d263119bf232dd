// Stand-in for Unity's UnityEngine.Component and Behaviour: parts attached to a GameObject.
using System;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject
        {
            get { return owner; }
        }

        public Transform transform
        {
            get { return owner.transform; }
        }

        public override string name
        {
            get { return owner.name; }
            set { owner.name = value; }
        }

        public Rigidbody rigidbody
        {
            get { return owner.rigidbody; }
        }

        public Collider collider
        {
            get { return owner.collider; }
        }

        public Camera camera
        {
            get { return owner.camera; }
        }

        public Component GetComponent(Type type)
        {
            return owner.GetComponent(type);
        }

        public T GetComponent<T>()
        {
            return owner.GetComponent<T>();
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return owner.GetComponentsInChildren(type);
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain flag: setting it sends no OnEnable or OnDisable, unlike Unity; Engine reads it
        /// only for Start and Update.
        /// </summary>
        public bool enabled { get; set; } = true;
    }
}
