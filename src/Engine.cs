/*
 * Bootstraps the scene. On Awake it initializes DOTween and instantiates each listed prefab under
 * the container named by its path, or at the scene root when the path is empty. It then raises
 * LoadingCompleteEvent.
 */
namespace Game {
    using System;
    using System.Collections.Generic;
    using DG.Tweening;
    using Managers;
    using UnityEngine;

    public class Engine : MonoBehaviour {

        [Serializable]
        public struct Element {
            public string path;
            public GameObject prefab;
        }

        public List<Element> elements;

        private void Awake() {
            DOTween.Init();
            Perform();
        }

        private void Cleanup() {
        }
        private void Perform() {
            for (var i = 0; i < elements.Count; i++) {
                Transform container = null;
                if (elements[i].path.Length > 0) {
                    container = GetContainer(elements[i].path);
                }
                // Passing false keeps the prefab's local position, rotation and scale relative to
                // the container.
                var element = Instantiate(elements[i].prefab, container, false);
                // Strips the "(Clone)" suffix Unity adds, so each object keeps its prefab's name.
                element.name = element.name.Substring(0, element.name.Length - "(Clone)".Length);
            }
            EventsManager.Instance.TriggerEvent(new LoadingCompleteEvent());
        }

        private Transform GetContainer(string path) {
            var keys = path.Split(new char[] { '/' });
            Transform root = null;
            for (var i = 0; i < keys.Length; i++) {
                // Looks up each prefix in turn, e.g. "UI/Screens" checks "UI" and then
                // "UI/Screens", and creates and parents any node that is missing.
                var localRoot = GameObject.Find(string.Join("/", keys, 0, i + 1));
                if (localRoot == null) {
                    localRoot = new GameObject(keys[i]);
                    if (root != null) {
                        localRoot.transform.SetParent(root);
                    }
                }
                root = localRoot.transform;
            }
            return root;
        }
    }
}
