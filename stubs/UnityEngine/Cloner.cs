// Stand-in for the Unity engine (UnityEngine): Instantiate's copy of a hierarchy and the defaults that
// Unity's serializer gives to fields (arrays, lists, [Serializable] classes and strings are never null).
namespace UnityEngine {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Reflection;

    internal static class Cloner {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        public static Object Instantiate(Object original, Transform parent, bool worldPositionStays) {
            // Only a GameObject or a Component can be copied here: any other Object, such as a
            // Material or a Sprite, fails this cast with InvalidCastException, while Unity's
            // Instantiate copies those too.
            var source = original as GameObject ?? ((Component) original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = CreateTree(source, null, map);
            foreach (var pair in map) {
                if (pair.Key is Component && !(pair.Key is Transform && !(pair.Key is RectTransform))) {
                    CopySerialized(pair.Key, pair.Value, map);
                    FillDefaults(pair.Value, 0);
                }
            }
            clone.name = source.name + "(Clone)";
            var t = clone.transform;
            if (parent != null) {
                t.SetParent(parent, false);
            }
            if (parent == null || worldPositionStays) {
                t.position = source.transform.position;
                t.rotation = source.transform.rotation;
            }
            clone.SetActive(source.activeSelf);
            return original is GameObject ? clone : map[original];
        }

        private static GameObject CreateTree(GameObject source, GameObject parent, Dictionary<Object, Object> map) {
            var clone = source.transform is RectTransform ? new GameObject(source.name, typeof(RectTransform)) : new GameObject(source.name);
            clone._activeSelf = parent != null && source.activeSelf;
            if (parent != null) {
                clone.transform.SetParent(parent.transform, false);
            }
            clone.transform.localPosition = source.transform.localPosition;
            clone.transform.localRotation = source.transform.localRotation;
            clone.transform.localScale = source.transform.localScale;
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (var component in source._components) {
                if (!(component is Transform) && !component._destroyed) {
                    map[component] = clone.AddComponent(component.GetType());
                }
            }
            foreach (var child in source.transform._children) {
                CreateTree(child.gameObject, clone, map);
            }
            return clone;
        }

        private static void CopySerialized(object source, object target, Dictionary<Object, Object> map) {
            foreach (var field in Fields(source.GetType())) {
                field.SetValue(target, CloneValue(field.GetValue(source), map));
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map) {
            if (value == null) {
                return null;
            }
            var obj = value as Object;
            if (obj != null) {
                Object mapped;
                return map.TryGetValue(obj, out mapped) ? mapped : obj;
            }
            var type = value.GetType();
            var array = value as Array;
            if (array != null) {
                var copy = Array.CreateInstance(type.GetElementType(), array.Length);
                for (var i = 0; i < array.Length; i++) {
                    copy.SetValue(CloneValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (IsList(type)) {
                var copy = (IList) Activator.CreateInstance(type);
                foreach (var item in (IList) value) {
                    copy.Add(CloneValue(item, map));
                }
                return copy;
            }
            if (IsCustom(type)) {
                var copy = Activator.CreateInstance(type, true);
                CopySerialized(value, copy, map);
                return copy;
            }
            return value;
        }

        public static void FillDefaults(object target, int depth) {
            foreach (var field in Fields(target.GetType())) {
                var type = field.FieldType;
                var value = field.GetValue(target);
                if (value == null) {
                    if (type == typeof(string)) {
                        value = "";
                    } else if (type.IsArray) {
                        value = Array.CreateInstance(type.GetElementType(), 0);
                    } else if (IsList(type)) {
                        value = Activator.CreateInstance(type);
                    } else if (IsCustom(type) && !type.IsValueType && depth < 7) {
                        value = Activator.CreateInstance(type, true);
                    }
                    field.SetValue(target, value);
                }
                if (value != null && IsCustom(type) && !type.IsValueType && depth < 7) {
                    FillDefaults(value, depth + 1);
                }
                var items = value as IList;
                if (items != null && depth < 7) {
                    foreach (var item in items) {
                        if (item != null && IsCustom(item.GetType()) && !item.GetType().IsValueType) {
                            FillDefaults(item, depth + 1);
                        }
                    }
                }
            }
        }

        private static FieldInfo[] Fields(Type type) {
            FieldInfo[] fields;
            if (_fields.TryGetValue(type, out fields)) {
                return fields;
            }
            var list = new List<FieldInfo>();
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = type; t != null && t != typeof(Object) && t != typeof(object) && t != typeof(ValueType); t = t.BaseType) {
                foreach (var field in t.GetFields(flags)) {
                    if (!field.IsInitOnly && (field.IsPublic || field.IsDefined(typeof(SerializeField), false))
                        && Serializable(field.FieldType)) {
                        list.Add(field);
                    }
                }
            }
            fields = list.ToArray();
            _fields[type] = fields;
            return fields;
        }

        private static bool Serializable(Type type) {
            if (type.IsArray) {
                return type.GetArrayRank() == 1 && !type.GetElementType().IsArray && Serializable(type.GetElementType());
            }
            // A List of lists or arrays, and an array of lists, pass this check, so such nested
            // collections are copied and given defaults here, while Unity's serializer does not
            // serialize them.
            if (IsList(type)) {
                return Serializable(type.GetGenericArguments()[0]);
            }
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || IsCustom(type);
        }

        private static bool IsList(Type type) {
            return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
        }

        private static bool IsCustom(Type type) {
            return type.IsDefined(typeof(SerializableAttribute), false) && !type.IsAbstract && !type.IsGenericType
                && !typeof(Delegate).IsAssignableFrom(type) && type.Assembly != typeof(object).Assembly;
        }
    }
}
