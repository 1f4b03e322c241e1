/*
 * A draggable tile for the hex link puzzle. Each tile carries coloured connectors on some sides.
 * Dropping it on a free cell moves it there; any other drop snaps it back to its own cell's
 * centre. After every drop the controller checks the board. A tile is satisfied when each
 * connector meets a neighbouring tile's connector of the same colour, pointing back.
 */
using UnityEngine;

using DG.Tweening;

using Game.Behaviours;
using Game.Managers;

namespace Game.Levels.Level055
{
	/* -------------------------------------------------------------------------- */
	/*                               Level055Element                              */
	/* -------------------------------------------------------------------------- */
	public class Level055Element : DragBehaviour
	{
		public ElementLink[] links;

		public Level055Controller controller;
		public Level055Cell cell;
		
		public override void OnPointerDownEvent()
		{
			AudioManager.Instance.PlaySound("TouchDown");
			// While held, the tile is pulled to z -0.5 so it draws above the others; release puts
			// it back at 0.
			this._transform.localPosition = new Vector3(this._transform.localPosition.x, this._transform.localPosition.y, -0.5f);
		}
		
		public override void OnPointerUpEvent()
		{
			AudioManager.Instance.PlaySound("TouchUp");

			this._transform.localPosition = new Vector3(this._transform.localPosition.x, this._transform.localPosition.y, 0f);

			Level055Cell suitableCell = this.controller.FindSuitableCell(this._transform);

			// Dropping onto its own cell or off the board counts as no move and just recentres the
			// tile.
			if (suitableCell != null && !suitableCell.Equals(this.cell))
			{
				if (suitableCell.Element == null)
				{
					// The new cell is assigned first, which reparents the tile; then the old cell
					// is cleared and the tile's own reference updated.
					suitableCell.Element = this;
					this.cell.Element = null;
					this.cell = suitableCell;
				}
				else
				{
					this._transform.localPosition = Vector3.zero;
				}
			}
			else
			{
				this._transform.localPosition = Vector3.zero;
			}

			this.controller.Check();
		}
		
		public bool CanLinkWith(ElementLink link)
		{
			// The neighbour's connector must face the opposite way. A neighbour connector at
			// RightBottom (4) gives (4 + 3) mod 6 = 1, LeftTop, and that connector must also have
			// the same colour.
			Level055Cell.Direction directionY = (Level055Cell.Direction)Mathf.Repeat((float)(link.direction + 3), 6f);

			for (int i = 0; i < this.links.Length; i++)
			{
				if (this.links[i].direction == directionY && this.links[i].color == link.color)
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Every connector needs a neighbouring cell, a tile in it, and a matching connector back.
		/// A tile with no connectors is always valid.
		/// </summary>
		public bool Valid()
		{
			for (int i = 0; i < this.links.Length; i++)
			{
				Level055Cell.Link link = this.cell.GetCellLink(links[i].direction);

				if (link == null || link.cell == null || link.cell.Element == null || !link.cell.Element.CanLinkWith(links[i]))
				{
					return false;
				}
			}

			return true;
		}
		
		[System.Serializable]
		public class ElementLink
		{
			public Level055Cell.Direction direction;
			public Level055Element.LinkColor color;
		}

		public enum LinkColor
		{
			Red,
			Blue
		}
	}
}
