/*
 * Checks the linked circles after each turn and ends the level once all of them are valid.
 * Completion disables the buttons, fades the shadow and slides the controller up before completing
 * the level.
 */
using DG.Tweening;
using Game.Behaviours;
using Game.Managers;
using UnityEngine;

namespace Game.Levels.Level060
{
	public class Level060Controller : CacheBehaviour
	{
		#region Fields
		public Level060Circle[] circles;
		public Collider2D[] buttons;
		public SpriteRenderer shadow;
		#endregion

		public override void Start()
		{
			// Scrambles with nine fast rotations. Each one disables the controller and calls Check
			// synchronously, which re-enables it when the circles are unsolved; only that lets the
			// next call in the sequence run.
			circles[0].Rotate(true);
			circles[0].Rotate(true);
			circles[1].Rotate(true);
			circles[0].Rotate(true);
			circles[1].Rotate(true);
			circles[1].Rotate(true);
			circles[0].Rotate(true);
			circles[0].Rotate(true);
			circles[0].Rotate(true);
		}

		public void Check()
		{
			for(int i = 0; i < circles.Length; i ++)
			{
				if(!circles[i].Valid())
				{
					// Only an unsolved state gives input back; a solved one keeps the controller
					// disabled for the exit animation.
					enabled = true;
					return;
				}
			}
			for(int i = 0; i < buttons.Length; i ++)
			{
				buttons[i].enabled = false;
			}
			AudioManager.Instance.PlaySound("Complete");
			shadow.DOFade(0f, 1f).SetEase(Ease.InBack);
			_transform.DOLocalMoveY(8f, 1f).SetEase(Ease.InBack).OnComplete(() =>
			{
				AudioManager.Instance.PlaySound("OpenDoors");
				GameManager.Instance.CompleteLevel();
			});
		}
	}
}
