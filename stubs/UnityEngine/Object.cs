// Stand-in for Unity's UnityEngine.Object: base of scene objects and assets; Instantiate deep-copies hierarchies.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; } = "";

        public static Object Instantiate(Object original)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            if (original is GameObject gameObject)
            {
                return CloneHierarchy(gameObject, new Dictionary<Object, Object>());
            }
            if (original is Component component)
            {
                var map = new Dictionary<Object, Object>();
                CloneHierarchy(component.gameObject, map);
                return map[component];
            }
            var asset = (Object)original.MemberwiseClone();
            asset.name = original.name + "(Clone)";
            return asset;
        }

        static GameObject CloneHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            var copies = new List<Component>();
            GameObject root = CopyTree(original, null, map, copies);
            root.name = original.name + "(Clone)";
            foreach (Component copy in copies)
            {
                RemapFields(copy, map);
            }
            foreach (Component copy in copies)
            {
                if (copy is MonoBehaviour behaviour)
                {
                    Engine.Register(behaviour);
                }
            }
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map, List<Component> copies)
        {
            var copy = new GameObject(original.name, original.activeSelf, original.tag);
            map[original] = copy;
            foreach (Component component in original.components)
            {
                // MemberwiseClone copies every field, private and non-serialized ones too; Unity's
                // Instantiate copies only serialized fields.
                var clone = (Component)component.MemberwiseClone();
                clone.owner = copy;
                if (clone is MonoBehaviour behaviour)
                {
                    behaviour.awoken = false;
                    behaviour.started = false;
                }
                copy.components.Add(clone);
                map[component] = clone;
                copies.Add(clone);
            }
            Transform transform = copy.transform;
            transform.children = new List<Transform>();
            transform.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(transform);
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, transform, map, copies);
            }
            return copy;
        }

        static void RemapFields(Component copy, Dictionary<Object, Object> map)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = copy.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(flags))
                {
                    object value = field.GetValue(copy);
                    if (value is Object reference)
                    {
                        if (map.TryGetValue(reference, out Object mapped))
                        {
                            field.SetValue(copy, mapped);
                        }
                    }
                    else if (value is UnityEventBase)
                    {
                        field.SetValue(copy, Activator.CreateInstance(value.GetType()));
                    }
                    else if (value is Array array && typeof(Object).IsAssignableFrom(array.GetType().GetElementType()))
                    {
                        // Only arrays are remapped; a List of Objects keeps pointing at the
                        // originals, whereas Unity remaps serialized lists as well.
                        var remapped = (Array)array.Clone();
                        for (int i = 0; i < remapped.Length; i++)
                        {
                            if (remapped.GetValue(i) is Object element && map.TryGetValue(element, out Object mapped))
                            {
                                remapped.SetValue(mapped, i);
                            }
                        }
                        field.SetValue(copy, remapped);
                    }
                }
            }
        }
    }
}
