/*
 * Root of one level: it holds the level's LevelData and named sounds, and owns the corridor and
 * the two doors. SetCorridor attaches the corridor in a disabled state. Open slides the doors
 * apart and only then enables the corridor and calls the callback, so the corridor becomes
 * clickable after the doors open.
 */
namespace Game.Components {
    using System;
    using DG.Tweening;
    using Data;
    using Managers;
    using UnityEngine;

    public class LevelController : MonoBehaviour {
        [HideInInspector]
        public AudioRecordData[] sounds;
        public Transform doorLeft;
        public Transform doorRight;
        public LevelType type;

        private Corridor _corridor;
        private Transform _transform;
        private LevelData _data;

        private void Start() {
            _transform = transform;
        }

        public void SetCorridor(Corridor corridor, PortalTransformData portalData) {
            _corridor = corridor;
            _corridor.transform.parent = transform;
            if (portalData != null) {
                corridor.transform.localPosition = portalData.position;
                corridor.transform.localScale = portalData.scale;
            } else {
                // Without portal data the corridor goes to local (0, 0, 30) at unit scale.
                corridor.transform.localPosition = new Vector3(0f, 0f, 30f);
                corridor.transform.localScale = Vector3.one;
            }
            _corridor.Disable();
        }
        public void SetLevelData(LevelData data) {
            _data = data;
        }
        public LevelData GetLevelData() {
            return _data;
        }
        public void Shake(float duration, float power) {
            _transform.DOShakePosition(duration, power).OnComplete(() => {
                // The shake ends by snapping back to local zero, so it expects the level to rest
                // at its parent's origin.
                _transform.localPosition = Vector3.zero;
            });
        }
        public void Open(Action callback = null) {
            doorLeft.DOLocalMoveX(doorLeft.localPosition.x - 1.1f, 1.5f).SetDelay(0.5f);
            // Each door moves 1.1 units outward over 1.5 seconds after a 0.5 second delay; the
            // corridor and the callback wait for the right door's tween.
            doorRight.DOLocalMoveX(doorRight.localPosition.x + 1.1f, 1.5f).SetDelay(0.5f).OnComplete(() => {
                _corridor.Enable();
                if (callback != null) {
                    callback();
                }
            });
        }

        /// <summary>
        /// A linear search that returns the first record with that name, or null when none matches.
        /// </summary>
        public AudioRecordData GetSoundByName(string name) {
            for (var i = 0; i < sounds.Length; i++) {
                if (sounds[i].name.Equals(name)) {
                    return sounds[i];
                }
            }
            return null;
        }

        [Serializable]
        public class PortalTransformData {
            public LevelType levelType;
            public Vector3 position;
            public Vector3 scale;
        }

        public enum LevelType {
            DaVinci, Egypt, England, Magic, Maya, Pirate, Steampunk
        }
    }
}
