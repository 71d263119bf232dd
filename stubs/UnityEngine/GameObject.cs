// Stand-in for Unity's UnityEngine.GameObject: named, taggable, activatable holder of components.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name) : this(name, true, "Untagged")
        {
            // Unity gives a new GameObject a plain Transform; this stub attaches a RectTransform
            // instead.
            AttachComponent(new RectTransform());
        }

        internal GameObject(string name, bool active, string tag)
        {
            this.name = name;
            activeSelf = active;
            this.tag = tag;
            Engine.objects.Add(this);
        }

        /// <summary>
        /// Any string is accepted here; Unity throws when the tag is not defined in the tag list.
        /// </summary>
        public string tag { get; set; }

        public bool activeSelf { get; private set; }

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parentTransform)
                {
                    if (!t.gameObject.activeSelf)
                    {
                        return false;
                    }
                }
                return !destroyed;
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public Transform transform
        {
            get { return (Transform)components[0]; }
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public Rigidbody rigidbody
        {
            get { return GetComponent<Rigidbody>(); }
        }

        public Collider collider
        {
            get { return GetComponent<Collider>(); }
        }

        public Camera camera
        {
            get { return GetComponent<Camera>(); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            activeSelf = value;
            Engine.ActivationChanged(wasActive, activeInHierarchy);
        }

        public Component AddComponent(Type componentType)
        {
            var component = (Component)Activator.CreateInstance(componentType, true);
            AttachComponent(component);
            if (component is MonoBehaviour behaviour)
            {
                Engine.Register(behaviour);
            }
            return component;
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    return component;
                }
            }
            return null;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            var found = new List<Component>();
            CollectInChildren(type, includeInactive, found);
            return found.ToArray();
        }

        /// <summary>
        /// A message no behaviour handles is silently ignored here, whereas Unity's default
        /// RequireReceiver option logs an error.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component component in components.ToArray())
            {
                if (component is MonoBehaviour behaviour)
                {
                    MethodInfo method = Engine.FindMethod(behaviour.GetType(), methodName, 1) ?? Engine.FindMethod(behaviour.GetType(), methodName, 0);
                    if (method != null)
                    {
                        Engine.Call(behaviour, method, method.GetParameters().Length == 1 ? new[] { value } : null);
                    }
                }
            }
        }

        internal void AttachComponent(Component component)
        {
            component.owner = this;
            components.Add(component);
        }

        internal void CollectOfType(Type type, List<Object> found)
        {
            if (type.IsInstanceOfType(this))
            {
                found.Add(this);
            }
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    found.Add(component);
                }
            }
        }

        void CollectInChildren(Type type, bool includeInactive, List<Component> found)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component))
                {
                    found.Add(component);
                }
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.CollectInChildren(type, includeInactive, found);
            }
        }
    }
}
