// Stand-in for Unity's UnityEngine.Object and ScriptableObject: Unity's null, destroy, instantiate, find (engine stub; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        private static readonly object Skip = new object();
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private string _name = "";
        internal bool _destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        public static implicit operator bool(Object o) => !IsNull(o);

        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => other is Object o ? this == o : other == null && _destroyed;

        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);

        public override string ToString() => name;

        private static bool IsNull(Object o) => o is null || o._destroyed;

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj)
            {
                EngineHost.ScheduleDestroy(obj, t);
            }
        }

        // Scenes are never unloaded here, so every object already outlives a scene load.
        public static void DontDestroyOnLoad(Object target)
        {
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            var found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var result = new List<T>();
            foreach (var go in EngineHost._objects)
            {
                foreach (var component in go._components)
                {
                    if (go.activeInHierarchy && component is T found)
                    {
                        result.Add(found);
                    }
                }
            }
            return result.ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object => (T)Clone(original, null, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Clone(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Clone(original, null, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        private static Object Clone(Object original, Transform parent, Action<Transform> place)
        {
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var source = original is Component c ? c.gameObject : original as GameObject;
            if (source == null)
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var root = CloneTree(source, map);
            foreach (var pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.Attach(parent);
            place?.Invoke(root.transform);
            root.SetActive(source.activeSelf);
            return map[original];
        }

        // Builds the copy inactive, so nothing runs until the whole hierarchy is in place.
        private static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name);
            copy._activeSelf = false;
            map[source] = copy;
            foreach (var component in source._components)
            {
                map[component] = component is Transform ? copy.ReplaceTransform(component.GetType()) : copy.AddRaw(component.GetType());
            }
            foreach (var child in source.transform._children)
            {
                var childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.Attach(copy.transform);
                childCopy._activeSelf = child.gameObject.activeSelf;
            }
            return copy;
        }

        // Copies what Unity serializes: public or [SerializeField] fields, not static, readonly or [NonSerialized].
        internal static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth = 0)
        {
            for (var type = source.GetType(); type != null && type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(Fields))
                {
                    if (field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute)) || !(field.IsPublic || field.IsDefined(typeof(SerializeField))))
                    {
                        continue;
                    }
                    var value = CopyValue(field.GetValue(source), field.FieldType, map, depth);
                    if (value != Skip)
                    {
                        field.SetValue(target, value);
                    }
                }
            }
        }

        private static object CopyValue(object value, Type type, Dictionary<Object, Object> map, int depth)
        {
            if (typeof(Object).IsAssignableFrom(type))
            {
                return value != null && map.TryGetValue((Object)value, out var mapped) ? mapped : value;
            }
            // A null reference to a [Serializable] class stays null in the copy; Unity's
            // serializer would give the clone a new default instance instead.
            if (type.IsValueType || type == typeof(string) || value == null)
            {
                return value;
            }
            // Lists and arrays nested inside one another are copied too, where Unity's serializer
            // leaves them out.
            if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var elementType = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                var source = (IList)value;
                var list = type.IsArray ? Array.CreateInstance(elementType, source.Count) : (IList)Activator.CreateInstance(type);
                for (int i = 0; i < source.Count; i++)
                {
                    var item = CopyValue(source[i], elementType, map, depth);
                    if (item == Skip)
                    {
                        return Skip;
                    }
                    if (type.IsArray)
                    {
                        list[i] = item;
                    }
                    else
                    {
                        list.Add(item);
                    }
                }
                return list;
            }
            // The copy takes the value's runtime type, so a subclass stays a subclass; Unity's
            // plain serialization writes only the field's declared type and would drop the
            // subclass's extra data.
            var actual = value.GetType();
            if (depth < 10 && actual.IsDefined(typeof(SerializableAttribute), false) && actual.Assembly != typeof(object).Assembly
                && !typeof(Delegate).IsAssignableFrom(actual))
            {
                var copy = actual.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, Type.EmptyTypes) != null
                    ? Activator.CreateInstance(actual, true) : RuntimeHelpers.GetUninitializedObject(actual);
                CopyFields(value, copy, map, depth + 1);
                return copy;
            }
            return Skip;
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)Create(typeof(T), null);

        // Loaded assets get their data before Awake and OnEnable, as Unity deserializes first.
        internal static ScriptableObject Create(Type type, Action<ScriptableObject> fill)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            fill?.Invoke(so);
            EngineHost.Send(so, "Awake");
            EngineHost.Send(so, "OnEnable");
            return so;
        }
    }
}
