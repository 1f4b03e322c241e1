/*
 * On Awake, creates the keyboard prefab beside this object, passes it validPassword, and places it
 * at local y 15, the height KeyboardController.Hide moves to.
 */
namespace Game.Components {
    using UnityEngine;

    public class KeyboardLoader : MonoBehaviour {
        public GameObject prefab;
        public string validPassword;

        private void Awake() {
            var keyboard = Instantiate(prefab, transform.parent);
            keyboard.GetComponent<KeyboardController>().validPassword = validPassword;
            keyboard.transform.localPosition = new Vector3(0f, 15f, -5f);
        }
    }
}
