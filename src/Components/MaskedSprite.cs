/*
 * On Awake, sets the "_MaskTex" texture on this object's SpriteRenderer to maskSprite's texture
 * through a MaterialPropertyBlock, which overrides it for this renderer only, leaving the shared
 * material unchanged.
 */
namespace Game.Components {
    using UnityEngine;

    public class MaskedSprite : MonoBehaviour {
        public Sprite maskSprite;
        private SpriteRenderer _renderer;
        private MaterialPropertyBlock _materialProperties;

        private void Awake() {
            _renderer = GetComponent<SpriteRenderer>();
            _materialProperties = new MaterialPropertyBlock();
            _renderer.GetPropertyBlock(_materialProperties);
            _materialProperties.SetTexture("_MaskTex", maskSprite.texture);
            _renderer.SetPropertyBlock(_materialProperties);
        }
    }
}
