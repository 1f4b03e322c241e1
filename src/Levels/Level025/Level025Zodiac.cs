/*
 * A dial that snaps to one of twelve 30° steps when released and reports its step, 0 to 11, to the
 * controller.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;


namespace Game.Levels.Level025
{
    public class Level025Zodiac : RotateBehaviour
    {
        public int requiredValue;
        public Level025Controller controller;


        public override void OnPointerDownEvent()
        {
            _transform.DOKill();
        }


        public override void OnPointerUpEvent()
        {
            float eulerAngle = _transform.localRotation.eulerAngles.z;
            // Rounds to the nearest step, e.g. 47° gives 1.57, rounded to 2, so 60°; the puzzle
            // check runs after the 0.3 s snap.
            _transform.DOLocalRotate(new Vector3(0, 0, Mathf.RoundToInt(eulerAngle / 30) * 30), 0.3f).OnComplete(() =>
            {
                controller.CheckPuzzle();
            });
        }


        public override void OnRotateEvent()
        {
        }


        public int GetValue()
        {
            float eulerAngle = _transform.localRotation.eulerAngles.z;
            // A dial at 350° rounds to step 12, which the modulo folds to 0.
            return Mathf.RoundToInt(eulerAngle / 30) % 12;
        }


        public bool Valid()
        {
            return GetValue() == requiredValue;
        }
    }
}
