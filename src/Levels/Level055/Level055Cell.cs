/*
 * A board slot on a hex grid. It holds at most one element and lists its neighbours by one of six
 * directions. Assigning an element moves it under this cell and centres it.
 */
using UnityEngine;

using Game.Behaviours;

namespace Game.Levels.Level055
{
	/* -------------------------------------------------------------------------- */
	/*                               Level055Cell                                 */
	/* -------------------------------------------------------------------------- */
	public class Level055Cell : CacheBehaviour
	{
		public Link[] links;

		[SerializeField]
		private Level055Element _element;

		/// <summary>
		/// Setting null only clears the slot; the element's transform is left where it is.
		/// </summary>
		public Level055Element Element
		{
			get => this._element;
			set
			{
				this._element = value;

				if (this._element != null)
				{
					this._element.transform.SetParent(this._transform);
					this._element.transform.localPosition = Vector3.zero;
				}
			}
		}

		public Vector2 Position => this._transform.position;

		/// <summary>
		/// Returns the first link for the direction, or null when the cell has no neighbour that
		/// way.
		/// </summary>
		public Level055Cell.Link GetCellLink(Level055Cell.Direction direction)
		{
			for (int i = 0; i < links.Length; i++)
			{
				if (links[i].direction.Equals(direction))
				{
					return links[i];
				}
			}

			return null;
		}
		
		[System.Serializable]
		public class Link
		{
			public Level055Cell.Direction direction;
			public Level055Cell cell;
		}

		/// <summary>
		/// Directions run around the hex, so adding 3 modulo 6 gives the opposite side: Top and
		/// Bottom, LeftTop and RightBottom.
		/// </summary>
		public enum Direction
		{
			Top,
			LeftTop,
			LeftBottom,
			Bottom,
			RightBottom,
			RightTop
		}
	}
}
