// Stand-in for the Unity engine: Object.Instantiate's deep copy of a GameObject hierarchy. As in
// Unity, serialized fields (public or [SerializeField]) are copied and references into the copied
// hierarchy point at the copies; other fields keep their initial values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        /// <summary>
        /// Throws for anything but a GameObject or component, whereas Unity's Instantiate also
        /// copies other objects such as materials.
        /// </summary>
        public static T Clone<T>(T original, Transform parent) where T : Object
        {
            var root = original is Component component ? component.gameObject : original as GameObject;
            if (root == null)
                throw new ArgumentException("Only GameObjects and components can be instantiated here.");
            var map = new Dictionary<Object, Object>();
            var copy = CopyHierarchy(root, map);
            copy.name = root.name + "(Clone)";
            foreach (var pair in map.Where(v => v.Key is Component && !(v.Key is Transform)).ToList())
                CopyFields(pair.Key, pair.Value, map);
            copy.transform.SetParent(parent, false);
            foreach (var behaviour in copy.HierarchyComponents().OfType<MonoBehaviour>())
            {
                if (behaviour.gameObject.activeInHierarchy)
                    behaviour.WakeUp();
            }
            return (T)map[original];
        }

        private static GameObject CopyHierarchy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActiveSilently(original.activeSelf);
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.CopyLocalFrom(original.transform);
            if (original.transform is RectTransform rect && copy.transform is RectTransform copyRect)
                copyRect.anchoredPosition = rect.anchoredPosition;
            foreach (var component in original.Components.Where(v => !(v is Transform)))
            {
                var clone = (Component)Activator.CreateInstance(component.GetType(), true);
                copy.Attach(clone);
                map[component] = clone;
            }
            foreach (var child in original.transform.Children)
                CopyHierarchy(child.gameObject, map).transform.SetParent(copy.transform, false);
            return copy;
        }

        private static void CopyFields(object original, object copy, Dictionary<Object, Object> map)
        {
            for (var type = original.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public |
                                                     BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Public fields marked NonSerialized are copied as well, which Unity skips.
                    if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        field.SetValue(copy, CopyValue(field.GetValue(original), map));
                }
            }
        }

        private static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object unityObject:
                    return map.TryGetValue(unityObject, out var mapped) ? mapped : unityObject;
                case Array array:
                    var arrayCopy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (var i = 0; i < array.Length; i++)
                        arrayCopy.SetValue(CopyValue(array.GetValue(i), map), i);
                    return arrayCopy;
                case IList list when value.GetType().IsGenericType:
                    var listCopy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (var item in list)
                        listCopy.Add(CopyValue(item, map));
                    return listCopy;
            }
            var valueType = value.GetType();
            if (valueType.IsClass && valueType.IsDefined(typeof(SerializableAttribute)) && !(value is string) && !(value is Delegate))
            {
                var copy = Activator.CreateInstance(valueType, true);
                CopyFields(value, copy, map);
                return copy;
            }
            // A field of a type Unity cannot serialize, such as a Dictionary, shares the
            // original's reference here, while in Unity the clone keeps its own initial value.
            return value;
        }
    }
}
