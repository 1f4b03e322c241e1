/*
 * Checks presses against a fixed button order. A correct press moves a highlight onto the button
 * and advances the step. Completing the order finishes the level and stops input. A wrong press
 * hides the highlight, restarts from the first step and blocks input until a short level shake
 * ends.
 */
using UnityEngine;

using Game.Managers;

using DG.Tweening;

namespace Game.Levels.Level053
{
	/* -------------------------------------------------------------------------- */
	/*                               Level053Controller                           */
	/* -------------------------------------------------------------------------- */
	public class Level053Controller : MonoBehaviour
	{
		public GameObject[] sequence;
		public Transform activeCellTransform;
		public Transform levelTransform;

		private int _sequenceId;

		public void Enter(GameObject button)
		{
			// The component's enabled flag is used as the input gate; calls arriving while it is
			// off are ignored entirely.
			if (base.enabled)
			{
				AudioManager.Instance.PlaySound("Touch");

				if (button.Equals(this.sequence[this._sequenceId]))
				{
					// Any shake still running on the highlight is stopped before it is moved and
					// rescaled, so scale starts again from one.
					DOTween.Kill(this.activeCellTransform);

					this.activeCellTransform.gameObject.SetActive(true);
					this.activeCellTransform.localScale = Vector3.one;
					this.activeCellTransform.position = button.transform.position;

					this.activeCellTransform.DOShakeScale(0.3f, 0.1f, 10, 90f);

					this._sequenceId++;

					// Disabling after the last step makes every later press a no-op.
					if (this._sequenceId >= this.sequence.Length)
					{
						base.enabled = false;

						AudioManager.Instance.PlaySound("OpenDoors");
						GameManager.Instance.CompleteLevel();
					}
				}
				else
				{
					AudioManager.Instance.PlaySound("Error");

					this.activeCellTransform.gameObject.SetActive(false);
					this._sequenceId = 0;

					// Input stays off for the 0.5 s shake and comes back when it ends.
					base.enabled = false;

					this.levelTransform.DOShakePosition(0.5f, 0.1f, 10, 90f, false).OnComplete(delegate
					{
						base.enabled = true;
					});
				}
			}
		}
	}
}
