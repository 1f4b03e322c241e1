/*
 * Shows a smoothed frames-per-second count in the TextMeshPro text on the same object, refreshed
 * about ten times a second.
 */
using UnityEngine;
using TMPro;

namespace Game.UI.Debug {


    public class FPSLogger : MonoBehaviour {

        private TextMeshProUGUI _textComponent;

        private float _deltaTime;
        /// <summary>
        /// Starts above 0.1 so the very first Update already writes the text.
        /// </summary>
        private float _timer = 10;

        void Awake () {
            _textComponent = GetComponent<TextMeshProUGUI>();
        }
        
        void Update () {
            // Moves the average 10% toward this frame's time: an average of 0.020 and a frame of
            // 0.030 give 0.021.
            _deltaTime += (UnityEngine.Time.deltaTime - _deltaTime) * 0.1f;

            _timer += UnityEngine.Time.deltaTime;

            if (_timer >= 0.1f) {
                _timer = 0.0f;

                // Converts the averaged frame time to a rate, so 0.0167 seconds shows as 60.
                _textComponent.text = string.Format("{0}", System.Convert.ToInt32(1.0f / _deltaTime));
            }
        }
    }
}
