/*
 * Lists the board cells and the elements of the link puzzle. It finds the cell a dropped element
 * lands on, and after every drop it checks whether all elements are satisfied. When all are, the
 * board slides away and the level completes.
 */
using UnityEngine;

using DG.Tweening;

using Game.Managers;

namespace Game.Levels.Level055
{
	/* -------------------------------------------------------------------------- */
	/*                               Level055Controller                           */
	/* -------------------------------------------------------------------------- */
	public class Level055Controller : MonoBehaviour
	{
		public Level055Cell[] cells;
		public Level055Element[] elements;

		public Level055Cell FindSuitableCell(Transform elementTransform)
		{
			// The first cell in array order whose centre is within 0.5 world units of the element
			// in x and y wins; z is ignored.
			float radius = 0.5f;

			for (int i = 0; i < this.cells.Length; i++)
			{
				float distance = Vector2.Distance(elementTransform.position, this.cells[i].Position);

				if (distance <= radius)
				{
					return this.cells[i];
				}
			}

			return null;
		}
		
		public void Check()
		{
			// One unsatisfied element ends the check. An empty elements array counts as solved.
			for (int i = 0; i < this.elements.Length; i++)
			{
				if (!elements[i].Valid())
				{
					return;
				}
			}

			AudioManager.Instance.PlaySound("Unlock");

			this.transform.DOLocalMoveX(10f, 1f, false).SetEase(Ease.InBack).OnComplete(delegate 
			{
				this.gameObject.SetActive(false);
				GameManager.Instance.CompleteLevel();

				AudioManager.Instance.PlaySound("OpenDoors");
			});
		}
	}
}
