// Stand-in for the Unity engine (UnityEngine): the transform hierarchy.
namespace UnityEngine {
    using System.Collections.Generic;

    public class Transform : Component {
        internal Transform _parent;
        internal readonly List<Transform> _children = new List<Transform>();
        private Vector3 _localPosition;
        private Quaternion _localRotation = Quaternion.identity;
        private Vector3 _localScale = Vector3.one;

        public Vector3 localPosition { get { return _localPosition; } set { _localPosition = value; } }
        public Quaternion localRotation { get { return _localRotation; } set { _localRotation = value; } }
        public Vector3 localScale { get { return _localScale; } set { _localScale = value; } }
        public Vector3 localEulerAngles { get { return _localRotation.eulerAngles; } set { _localRotation = Quaternion.Euler(value); } }

        public Matrix4x4 localToWorldMatrix {
            get {
                var local = Matrix4x4.TRS(_localPosition, _localRotation, _localScale);
                return _parent == null ? local : _parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix { get { return localToWorldMatrix.inverse; } }

        public Vector3 position {
            get { return _parent == null ? _localPosition : _parent.localToWorldMatrix.MultiplyPoint(_localPosition); }
            set { _localPosition = _parent == null ? value : _parent.worldToLocalMatrix.MultiplyPoint(value); }
        }

        public Quaternion rotation {
            get { return _parent == null ? _localRotation : _parent.rotation * _localRotation; }
            set { _localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

        public Vector3 lossyScale {
            get { return _parent == null ? _localScale : Vector3.Scale(_parent.lossyScale, _localScale); }
        }

        public Transform parent { get { return _parent; } set { SetParent(value, true); } }
        public int childCount { get { return _children.Count; } }

        public Transform GetChild(int index) {
            return _children[index];
        }

        public void SetParent(Transform parent) {
            SetParent(parent, true);
        }

        public void SetParent(Transform parent, bool worldPositionStays) {
            if (parent == _parent) {
                return;
            }
            var was = _gameObject.activeInHierarchy;
            var worldPosition = position;
            var worldRotation = rotation;
            var worldScale = lossyScale;
            if (_parent == null) {
                Runner.RemoveRoot(_gameObject);
            } else {
                _parent._children.Remove(this);
            }
            _parent = parent;
            if (parent == null) {
                Runner.AddRoot(_gameObject);
            } else {
                parent._children.Add(this);
            }
            if (worldPositionStays) {
                position = worldPosition;
                rotation = worldRotation;
                var parentScale = parent == null ? Vector3.one : parent.lossyScale;
                _localScale = new Vector3(worldScale.x / parentScale.x, worldScale.y / parentScale.y, worldScale.z / parentScale.z);
            }
            Runner.HierarchyChanged(_gameObject, was);
        }

        public Vector3 TransformPoint(Vector3 point) {
            return localToWorldMatrix.MultiplyPoint(point);
        }

        public Vector3 InverseTransformPoint(Vector3 point) {
            return worldToLocalMatrix.MultiplyPoint(point);
        }

        public Vector3 TransformDirection(Vector3 direction) {
            return rotation * direction;
        }

        public void Translate(Vector3 translation) {
            position += TransformDirection(translation);
        }

        public void Rotate(Vector3 axis, float angle) {
            _localRotation = _localRotation * Quaternion.AngleAxis(angle, axis);
        }
    }

    public class RectTransform : Transform {
        [SerializeField]
        private Vector2 m_SizeDelta = new Vector2(100f, 100f);

        /// <summary>
        /// Here anchoredPosition is just the x and y of localPosition, and setting it keeps z.
        /// Unity's RectTransform measures it from the anchor reference point, which this stub does
        /// not model.
        /// </summary>
        public Vector2 anchoredPosition {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }

        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }
    }
}
