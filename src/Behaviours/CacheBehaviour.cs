namespace Game.Behaviours {
    using UnityEngine;

    public class CacheBehaviour : MonoBehaviour {
        protected Transform _transform;
        protected Collider2D _collider2D;
        protected SpriteRenderer _spriteRenderer;

        private void Awake() {
            _transform = transform;
            _collider2D = GetComponent<Collider2D>();
            _spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public virtual void Start() {}
        public virtual void Update() {}
        public virtual void OnEnable() {}
        public virtual void OnDisable() {}
    }
}
