/*
 * On a click, the picture disables its collider so it can fire only once. It then slides aside,
 * shows the puzzle controller and shuffles the cells.
 */
using DG.Tweening;
using Game.Behaviours;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level057
{
	[RequireComponent(typeof(Collider2D))]
	public class Level057Picture : CacheBehaviour, IPointerClickHandler
	{
		#region Fields
		public Level057Controller controller;
		#endregion

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			_collider2D.enabled = false;
			transform.DOLocalMoveX(7f, 0.5f).OnComplete(() =>
			{
				controller.Show();
				controller.Shuffle();
			}).SetEase(Ease.InBack);
		}
	}
}
