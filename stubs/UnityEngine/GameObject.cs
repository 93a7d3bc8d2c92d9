// Stand-in for Unity's GameObject: components, active state and the activation lifecycle (engine stub; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> _components = new List<Component>();
        internal bool _activeSelf = true;
        internal bool _isAsset;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            _components.Add(new Transform { _gameObject = this });
            EngineHost._objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
            {
                AddComponent(type);
            }
        }

        public Transform transform => (Transform)_components[0];

        public bool activeSelf => _activeSelf;

        public bool activeInHierarchy => !_isAsset && _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (_activeSelf == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            _activeSelf = value;
            OnHierarchyActiveChanged(was);
        }

        internal void OnHierarchyActiveChanged(bool was)
        {
            bool now = activeInHierarchy;
            if (was != now)
            {
                SetTreeActive(now);
            }
        }

        // Awake and OnEnable (or OnDisable) per component, parent before children, as Unity does.
        private void SetTreeActive(bool active)
        {
            foreach (var component in _components.ToArray())
            {
                if (active != activeInHierarchy)
                {
                    return;
                }
                if (component is MonoBehaviour mb && !mb._destroyed)
                {
                    if (active)
                    {
                        mb.Activate();
                    }
                    else
                    {
                        mb.Deactivate(true);
                    }
                }
            }
            foreach (var child in transform._children.ToArray())
            {
                if (child.gameObject._activeSelf)
                {
                    child.gameObject.SetTreeActive(active);
                }
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        internal Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform))
            {
                return transform as RectTransform ?? ReplaceTransform(type);
            }
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                // Only the first type of each RequireComponent is added here; Unity also adds the
                // second and third.
                if (!required.m_Type0.IsAbstract && GetComponent(required.m_Type0) == null)
                {
                    AddComponent(required.m_Type0);
                }
            }
            var component = AddRaw(type);
            if (component is MonoBehaviour mb && activeInHierarchy)
            {
                mb.Activate();
            }
            return component;
        }

        internal Component AddRaw(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component._gameObject = this;
            _components.Add(component);
            if (component is MonoBehaviour mb)
            {
                EngineHost._behaviours.Add(mb);
            }
            return component;
        }

        // Unity swaps the Transform for a RectTransform in place, keeping the hierarchy and pose.
        internal Transform ReplaceTransform(Type type)
        {
            var old = transform;
            var replacement = (Transform)Activator.CreateInstance(type, true);
            replacement._gameObject = this;
            replacement.TakeOver(old);
            old._destroyed = true;
            _components[0] = replacement;
            return replacement;
        }

        private Component GetComponent(Type type) => _components.Find(type.IsInstanceOfType);

        public T GetComponent<T>()
        {
            foreach (var component in _components)
            {
                if (component is T found)
                {
                    return found;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            var all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var result = new List<T>();
            GetComponentsInChildren(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            result.Clear();
            Collect(includeInactive, result);
        }

        private void Collect<T>(bool includeInactive, List<T> result)
        {
            if (!includeInactive && !activeInHierarchy)
            {
                return;
            }
            foreach (var component in _components)
            {
                if (component is T found)
                {
                    result.Add(found);
                }
            }
            foreach (var child in transform._children)
            {
                child.gameObject.Collect(includeInactive, result);
            }
        }

        public T GetComponentInParent<T>()
        {
            for (var t = transform; t != null; t = t.parent)
            {
                if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T found)
                {
                    return found;
                }
            }
            return default;
        }

        // Calls the named method on every script of this object, as the engine's input sends OnMouseDrag.
        public void SendMessage(string methodName)
        {
            // With no receiver this stays silent, while Unity's default RequireReceiver option
            // logs an error.
            foreach (var component in _components.ToArray())
            {
                if (component is MonoBehaviour)
                {
                    EngineHost.Send(component, methodName);
                }
            }
        }
    }
}
