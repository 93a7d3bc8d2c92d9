// Stand-in for Unity's Component, Behaviour, Transform and RectTransform (engine stub; see README).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject _gameObject;

        /// <summary>
        /// A destroyed component still answers here and on the members below, where Unity throws
        /// MissingReferenceException.
        /// </summary>
        public GameObject gameObject => _gameObject;

        public Transform transform => _gameObject.transform;

        public override string name
        {
            get { return _gameObject.name; }
            set { _gameObject.name = value; }
        }

        public T GetComponent<T>() => _gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentInChildren<T>(includeInactive);

        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => _gameObject.GetComponentsInChildren<T>(includeInactive);

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => _gameObject.GetComponentsInChildren(includeInactive, result);

        public T GetComponentInParent<T>() => _gameObject.GetComponentInParent<T>();
    }

    public class Behaviour : Component
    {
        [SerializeField] private bool _enabled = true;

        public bool enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled == value)
                {
                    return;
                }
                _enabled = value;
                if (this is MonoBehaviour mb && mb._awakened && gameObject.activeInHierarchy)
                {
                    if (value)
                    {
                        mb.Activate();
                    }
                    else
                    {
                        mb.Deactivate(false);
                    }
                }
            }
        }
    }

    public class Transform : Component
    {
        [SerializeField] private Vector3 _localPosition;
        [SerializeField] private Quaternion _localRotation = Quaternion.identity;
        [SerializeField] private Vector3 _localScale = Vector3.one;
        private Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();

        public Transform parent
        {
            get { return _parent; }
            set { SetParent(value); }
        }

        public int childCount => _children.Count;

        public Transform GetChild(int index) => _children[index];

        public Vector3 localPosition
        {
            get { return _localPosition; }
            set { _localPosition = value; }
        }

        public Vector3 localScale
        {
            get { return _localScale; }
            set { _localScale = value; }
        }

        public Vector3 position
        {
            get { return _parent == null ? _localPosition : _parent.TransformPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        private Vector3 LossyScale => _parent == null ? _localScale : Vector3.Scale(_parent.LossyScale, _localScale);

        internal Vector3 TransformPoint(Vector3 p)
        {
            var q = _localPosition + _localRotation * Vector3.Scale(_localScale, p);
            return _parent == null ? q : _parent.TransformPoint(q);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(_localRotation) * ((_parent == null ? p : _parent.InverseTransformPoint(p)) - _localPosition);
            return Vector3.Scale(q, new Vector3(1f / _localScale.x, 1f / _localScale.y, 1f / _localScale.z));
        }

        public void Translate(Vector3 translation) => position += rotation * translation;

        // The old overload: turns about an axis through the object's own position, angle in radians.
        public void RotateAround(Vector3 axis, float angle) => rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation;

        public void SetParent(Transform p) => SetParent(p, true);

        public void SetParent(Transform p, bool worldPositionStays)
        {
            if (!worldPositionStays)
            {
                bool wasActive = gameObject.activeInHierarchy;
                Attach(p);
                gameObject.OnHierarchyActiveChanged(wasActive);
                return;
            }
            var pos = position;
            var rot = rotation;
            var scale = LossyScale;
            bool was = gameObject.activeInHierarchy;
            Attach(p);
            position = pos;
            rotation = rot;
            var parentScale = p == null ? Vector3.one : p.LossyScale;
            _localScale = new Vector3(scale.x / parentScale.x, scale.y / parentScale.y, scale.z / parentScale.z);
            gameObject.OnHierarchyActiveChanged(was);
        }

        internal void Attach(Transform p)
        {
            _parent?._children.Remove(this);
            _parent = p;
            p?._children.Add(this);
        }

        internal void TakeOver(Transform old)
        {
            _localPosition = old._localPosition;
            _localRotation = old._localRotation;
            _localScale = old._localScale;
            _parent = old._parent;
            if (_parent != null)
            {
                _parent._children[_parent._children.IndexOf(old)] = this;
            }
            _children.AddRange(old._children);
            _children.ForEach(c => c._parent = this);
        }
    }

    public sealed class RectTransform : Transform
    {
        [SerializeField] private Vector2 _anchorMin = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _anchorMax = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _pivot = new Vector2(0.5f, 0.5f);
        [SerializeField] private Vector2 _sizeDelta = new Vector2(100f, 100f);

        public Vector2 anchorMin
        {
            get { return _anchorMin; }
            set { _anchorMin = value; }
        }

        public Vector2 anchorMax
        {
            get { return _anchorMax; }
            set { _anchorMax = value; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
            set { _pivot = value; }
        }

        public Vector2 sizeDelta
        {
            get { return _sizeDelta; }
            set { _sizeDelta = value; }
        }

        // A parent that is not a RectTransform stands for the screen.
        private Rect ParentRect => parent is RectTransform p ? p.rect : new Rect(-Screen.width * 0.5f, -Screen.height * 0.5f, Screen.width, Screen.height);

        public Rect rect
        {
            get
            {
                var pr = ParentRect;
                var size = _sizeDelta + Vector2.Scale(_anchorMax - _anchorMin, new Vector2(pr.width, pr.height));
                return new Rect(-_pivot.x * size.x, -_pivot.y * size.y, size.x, size.y);
            }
        }

        // Where the pivot sits in the parent when anchoredPosition is zero.
        private Vector2 AnchorReference
        {
            get
            {
                var pr = ParentRect;
                var a = _anchorMin + Vector2.Scale(_anchorMax - _anchorMin, _pivot);
                return new Vector2(pr.x + a.x * pr.width, pr.y + a.y * pr.height);
            }
        }

        public Vector2 anchoredPosition
        {
            get { return (Vector2)localPosition - AnchorReference; }
            set
            {
                var p = value + AnchorReference;
                localPosition = new Vector3(p.x, p.y, localPosition.z);
            }
        }

        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] fourCornersArray)
        {
            // A null or shorter-than-four array throws here; Unity logs an error and returns
            // instead.
            var r = rect;
            fourCornersArray[0] = TransformPoint(new Vector3(r.x, r.y, 0f));
            fourCornersArray[1] = TransformPoint(new Vector3(r.x, r.y + r.height, 0f));
            fourCornersArray[2] = TransformPoint(new Vector3(r.x + r.width, r.y + r.height, 0f));
            fourCornersArray[3] = TransformPoint(new Vector3(r.x + r.width, r.y, 0f));
        }
    }
}
