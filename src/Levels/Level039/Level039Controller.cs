/*
 * Each picture part calls CheckPicture after it is placed. Once every part reports placed, the
 * picture waits one second, slides ten units left with a wind sound, then completes the level.
 */
using DG.Tweening;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level039
{
    public class Level039Controller : MonoBehaviour
    {
        private Transform _transform;

        public Level039PicturePart[] parts;

        private void Start()
        {
            _transform = transform;
        }

        public void CheckPicture()
        {
            // Returns at the first unplaced part. An empty parts array counts as complete.
            for (var i = 0; i < parts.Length; i++)
            {
                if (!parts[i].Placed())
                    return;
            }

            _transform.DOLocalMoveX(-10f, 1f).SetDelay(1f).SetEase(Ease.InExpo).OnComplete(() =>
            {
                AudioManager.Instance.PlaySound("OpenDoors");
                GameManager.Instance.CompleteLevel();
            }).OnStart(() =>
            {
                AudioManager.Instance.PlaySound("Wind");
            });
        }
    }
}
