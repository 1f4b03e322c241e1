/*
 * Feeds a shader's "_EffectTime" a value that climbs from 0 to 1 and wraps, once every ten seconds
 * of game time.
 */
namespace Game.Effects {
    using UnityEngine;

    public class WavesEffect : MonoBehaviour {
        private Material _effectMaterial;
        private float _time;

        private void Awake() {
            if (GetComponent<SpriteRenderer>() != null) {
                // Reading .material gives this renderer its own material instance; when a
                // MeshFilter is present, the MeshRenderer's material replaces the sprite's.
                _effectMaterial = GetComponent<SpriteRenderer>().material;
            }
            if (GetComponent<MeshFilter>() != null) {
                _effectMaterial = GetComponent<MeshRenderer>().material;
            }
        }

        private void FixedUpdate() {
            if (_effectMaterial != null) {
                _time = Mathf.Repeat(_time + Time.deltaTime / 10f, 1f);
                _effectMaterial.SetFloat("_EffectTime", _time);
            }
        }
    }
}
