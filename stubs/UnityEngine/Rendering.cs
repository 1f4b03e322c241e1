// Stand-in for the Unity engine (UnityEngine): no renderer, only the state that rendering, camera,
// physics 2D and animation components keep. Missing art is a blank Texture2D.
namespace UnityEngine {
    using System.Collections.Generic;

    public enum TextureFormat {
        ARGB4444, RGBA32
    }

    public class Texture : Object {
        public virtual int width { get { return 0; } }
        public virtual int height { get { return 0; } }
    }

    public class Texture2D : Texture {
        private readonly int _width;
        private readonly int _height;
        private readonly Color[] _pixels;

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, false) {}

        public Texture2D(int width, int height, TextureFormat format, bool mipChain) {
            _width = width;
            _height = height;
            _pixels = new Color[width * height];
        }

        public override int width { get { return _width; } }
        public override int height { get { return _height; } }

        public void SetPixel(int x, int y, Color color) {
            if (x >= 0 && y >= 0 && x < _width && y < _height) {
                _pixels[y * _width + x] = color;
            }
        }

        public Color GetPixel(int x, int y) {
            // Coordinates out of range are always clamped to the edge here, while Unity clamps or
            // repeats them by the texture's wrap mode, which is Repeat by default.
            x = x < 0 ? 0 : x >= _width ? _width - 1 : x;
            y = y < 0 ? 0 : y >= _height ? _height - 1 : y;
            return _pixels[y * _width + x];
        }

        public void Apply() {}
    }

    public class Sprite : Object {
        private Texture2D _texture;
        private Rect _rect;

        public Texture2D texture { get { return _texture; } }
        public Rect rect { get { return _rect; } }

        /// <summary>
        /// The pivot argument is dropped and this Sprite keeps no pivot, while Unity's Sprite keeps
        /// it.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
            return new Sprite { _texture = texture, _rect = rect };
        }
    }

    public class Material : Object {
        private readonly Dictionary<string, object> _properties = new Dictionary<string, object>();

        public void SetFloat(string property, float value) { _properties[property] = value; }
        public float GetFloat(string property) { object value; return _properties.TryGetValue(property, out value) ? (float) value : 0f; }
        public void SetTextureOffset(string property, Vector2 value) { _properties[property + "_ST"] = value; }
        public Vector2 GetTextureOffset(string property) { object value; return _properties.TryGetValue(property + "_ST", out value) ? (Vector2) value : Vector2.zero; }
    }

    public class MaterialPropertyBlock {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public void SetTexture(string property, Texture value) { _textures[property] = value; }
        public Texture GetTexture(string property) { Texture value; return _textures.TryGetValue(property, out value) ? value : null; }

        internal void CopyTo(MaterialPropertyBlock target) {
            foreach (var pair in _textures) {
                target._textures[pair.Key] = pair.Value;
            }
        }
    }

    public class Renderer : Component {
        [SerializeField]
        private bool m_Enabled = true;
        private Material _material;
        private readonly MaterialPropertyBlock _block = new MaterialPropertyBlock();

        public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
        /// <summary>The renderer's own material, made at first use.</summary>
        public Material material {
            get {
                if (_material == null) {
                    _material = new Material();
                }
                return _material;
            }
        }

        public void GetPropertyBlock(MaterialPropertyBlock properties) { _block.CopyTo(properties); }
        public void SetPropertyBlock(MaterialPropertyBlock properties) { properties.CopyTo(_block); }
    }

    public class SpriteRenderer : Renderer {
        [SerializeField]
        private Sprite m_Sprite;
        [SerializeField]
        private Color m_Color = Color.white;

        public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class MeshRenderer : Renderer {}

    public class MeshFilter : Component {}

    public class TextMesh : Component {
        [SerializeField]
        private string m_Text = "";
        [SerializeField]
        private Color m_Color = Color.white;

        public string text { get { return m_Text; } set { m_Text = value; } }
        public Color color { get { return m_Color; } set { m_Color = value; } }
    }

    public class CanvasGroup : Behaviour {
        [SerializeField]
        private float m_Alpha = 1f;

        public float alpha { get { return m_Alpha; } set { m_Alpha = value; } }
    }

    public class Animator : Behaviour {
        [SerializeField]
        private float m_Speed = 1f;

        public float speed { get { return m_Speed; } set { m_Speed = value; } }

        /// <summary>
        /// Does nothing here, while in Unity it sets the named trigger parameter of the controller.
        /// </summary>
        public void SetTrigger(string name) {}

        public void Stop() {}
    }

    public class ParticleSystem : Component {
        /// <summary>
        /// Empty here, so nothing is emitted, while Unity's Play starts the particle system.
        /// </summary>
        public void Play() {}
    }

    public abstract class Collider2D : Behaviour {
        [SerializeField]
        private bool m_IsTrigger;

        public bool isTrigger { get { return m_IsTrigger; } set { m_IsTrigger = value; } }

        internal abstract Rect WorldRect();

        /// <summary>
        /// Rotated boxes are compared by the axis-aligned bounds from WorldRect, so they can
        /// overlap here where Unity's 2D physics, which tests the rotated box, finds no contact.
        /// </summary>
        internal bool Overlaps(Collider2D other) {
            Rect a = WorldRect(), b = other.WorldRect();
            return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
        }

        public bool OverlapPoint(Vector2 point) {
            var r = WorldRect();
            return point.x >= r.x && point.x <= r.x + r.width && point.y >= r.y && point.y <= r.y + r.height;
        }
    }

    public class BoxCollider2D : Collider2D {
        [SerializeField]
        private Vector2 m_Size = new Vector2(1f, 1f);

        public Vector2 size { get { return m_Size; } set { m_Size = value; } }

        /// <summary>The world-space box that holds the collider's corners.</summary>
        internal override Rect WorldRect() {
            float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
            for (var i = 0; i < 4; i++) {
                var corner = new Vector3((i % 2 == 0 ? -0.5f : 0.5f) * m_Size.x, (i < 2 ? -0.5f : 0.5f) * m_Size.y, 0f);
                var p = transform.TransformPoint(corner);
                minX = Mathf.Min(minX, p.x);
                minY = Mathf.Min(minY, p.y);
                maxX = Mathf.Max(maxX, p.x);
                maxY = Mathf.Max(maxY, p.y);
            }
            return new Rect(minX, minY, maxX - minX, maxY - minY);
        }
    }

    /// <summary>Orthographic; screen and world points follow its transform and its projection matrix.</summary>
    public class Camera : Behaviour {
        [SerializeField]
        private float m_OrthographicSize = 5f;
        private Matrix4x4? _projection;

        /// <summary>
        /// Takes the first active, enabled camera in Runner.Components() whatever its tag, while
        /// Unity's Camera.main takes only an enabled camera tagged MainCamera.
        /// </summary>
        public static Camera main {
            get {
                foreach (var component in Runner.Components()) {
                    var camera = component as Camera;
                    if (camera != null && camera.isActiveAndEnabled) {
                        return camera;
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get { return m_OrthographicSize; } set { m_OrthographicSize = value; } }

        public Matrix4x4 projectionMatrix {
            get {
                if (_projection.HasValue) {
                    return _projection.Value;
                }
                var aspect = (float) Screen.width / Screen.height;
                return new Matrix4x4 {
                    m00 = 1f / (m_OrthographicSize * aspect), m11 = 1f / m_OrthographicSize, m22 = -2f / 999.7f, m23 = -1000.3f / 999.7f, m33 = 1f
                };
            }
            set { _projection = value; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position) {
            var p = projectionMatrix;
            var x = (position.x / Screen.width * 2f - 1f - p.m03) / p.m00;
            var y = (position.y / Screen.height * 2f - 1f - p.m13) / p.m11;
            return transform.position + transform.rotation * new Vector3(x, y, position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position) {
            var p = projectionMatrix;
            var v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            return new Vector3((p.m00 * v.x + p.m03 + 1f) / 2f * Screen.width, (p.m11 * v.y + p.m13 + 1f) / 2f * Screen.height, v.z);
        }
    }
}
