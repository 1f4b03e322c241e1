namespace Game.Behaviours {
    using UnityEngine;

    /// <summary>
    /// Caches its own transform, 2D collider and sprite renderer at first use, so that they are there
    /// whatever the order in which the objects of a level wake.
    /// </summary>
    public class CacheBehaviour : MonoBehaviour {
        private Transform _cachedTransform;
        private Collider2D _cachedCollider2D;
        private SpriteRenderer _cachedSpriteRenderer;

        protected Transform _transform {
            get {
                if (_cachedTransform == null) {
                    _cachedTransform = transform;
                }
                return _cachedTransform;
            }
            set { _cachedTransform = value; }
        }
        protected Collider2D _collider2D {
            get {
                if (_cachedCollider2D == null) {
                    _cachedCollider2D = GetComponent<Collider2D>();
                }
                return _cachedCollider2D;
            }
        }
        protected SpriteRenderer _spriteRenderer {
            get {
                if (_cachedSpriteRenderer == null) {
                    _cachedSpriteRenderer = GetComponent<SpriteRenderer>();
                }
                return _cachedSpriteRenderer;
            }
        }

        public virtual void Start() {}
        public virtual void Update() {}
        public virtual void OnEnable() {}
        public virtual void OnDisable() {}
    }
}
