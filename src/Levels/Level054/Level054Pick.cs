/*
 * A dial that the player turns and that snaps to 30° steps on release. After each snap the
 * controller checks both dials. Its value is the step count of the current angle.
 */
using UnityEngine;

using DG.Tweening;

using Game.Behaviours;

namespace Game.Levels.Level054
{
	/* -------------------------------------------------------------------------- */
	/*                               Level054Pick                                 */
	/* -------------------------------------------------------------------------- */
	public class Level054Pick : RotateBehaviour
	{
		public int requiredValue;
		public Level054Controller controller;

		public override void OnPointerDownEvent()
		{
			// Stopping any running snap tween keeps it from fighting the player's new turn.
			DOTween.Kill(this._transform);
		}

		public override void OnPointerUpEvent()
		{
			float zRotation = this._transform.localRotation.eulerAngles.z;

			// Rounds to the nearest step: 100° gives 3.33, which rounds to 3 and snaps to 90°. The
			// check runs only after the 0.3 s snap, so the angle read is exact.
			this._transform.DOLocalRotate(new Vector3(0f, 0f, Mathf.RoundToInt(zRotation / 30f) * 30f), 0.3f, RotateMode.Fast)
				.OnComplete(delegate
				{
					this.controller.CheckPuzzle();
				});
		}

		public override void OnRotateEvent()
		{
			
		}

		public int GetValue()
		{
			float zRotation = this._transform.localRotation.eulerAngles.z;
			// Euler z lies from 0 to 360, so values run from 0 to 12.
			return Mathf.RoundToInt(zRotation / 30f);
		}

		public bool Valid()
		{
			return this.GetValue() == this.requiredValue;
		}
	}
}
