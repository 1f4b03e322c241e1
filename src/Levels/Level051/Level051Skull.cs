/*
 * Takes two uses to arm a skull; both uses play a placing sound and fade in a gem. The second
 * gem's fade triggers a 3.5 s level shake and drops the skull, after which the level is completed.
 */
using UnityEngine;

using DG.Tweening;

using Game.Behaviours;

namespace Game.Levels.Level051
{
	/* -------------------------------------------------------------------------- */
	/*                               Level051Skull                                */
	/* -------------------------------------------------------------------------- */
	public class Level051Skull : EntityBehaviour
	{
		public SpriteRenderer gemLeft;
		public SpriteRenderer gemRight;
		public Transform levelTransform;

		public override void OnEntityUsed()
		{
			Managers.AudioManager.Instance.PlaySound("Place");

			// The first use shows the left gem and the second shows the right one. Any later use
			// only plays the sound, because both gems are already active.
			if (gemLeft.gameObject.activeSelf == false)
			{
				gemLeft.gameObject.SetActive(true);
				gemLeft.DOFade(1f, 0.5f);
			}
			else
			{
				if (gemRight.gameObject.activeSelf == false)
				{
					gemRight.gameObject.SetActive(true);

					gemRight.DOFade(1f, 0.5f).OnComplete(delegate
					{
						Game.Managers.AudioManager.Instance.PlaySound("Activate");

						this.levelTransform.DOShakePosition(3.5f, 0.2f, 10, 90f, false);

						// The drop starts 0.5 s into the shake and lasts 3 s, so it ends as the
						// 3.5 s shake ends.
						this._transform
							.DOLocalMoveY(-6f, 3f, false)
							.SetDelay(0.5f)
							.OnComplete(delegate 
							{
								Game.Managers.AudioManager.Instance.PlaySound("OpenDoors");
								Game.Managers.GameManager.Instance.CompleteLevel();
							});
					});
				}
			}
		}
	}
}
