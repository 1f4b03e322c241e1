/*
 * Holds the inventory's cells and answers queries over them, always walking the list in order and
 * returning the first match or null. In Awake it registers itself with UIManager, which is how
 * cells reach SelectedCell when a tap needs to combine entities. It also bulk-deselects or clears
 * all cells and shows the level name.
 */
using System.Collections.Generic;
using Game.Components;
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Inventory
{
	public class UIInventory : MonoBehaviour
	{
		public List<UICell> cells;
		public Text levelName;
		
		#region Init & Destruction
		private void Awake()
		{
			UIManager.Instance.SetInventoryController(this);
		}
		
		#endregion

		#region Public Receivers
		/// <summary>
		/// Returns the first empty cell in list order, or null when every cell holds an entity.
		/// </summary>
		public UICell GetFreeCell()
		{
			foreach (var cell in cells)
			{
				if (cell.Empty())
				{
					return cell;
				}
			}

			return null;
		}

		/// <summary>
		/// Uses UICell.Selected, so an empty cell never counts as selected.
		/// </summary>
		public UICell SelectedCell()
		{
			foreach (var cell in cells)
			{
				if (cell.Selected())
				{
					return cell;
				}
			}
			
			return null;
		}

		/// <summary>
		/// Compares by calling entity.Equals on each cell's entity, so the argument itself must not
		/// be null.
		/// </summary>
		public UICell CellWithEntity(Entity entity)
		{
			for (var i = 0; i < cells.Count; i++)
			{
				if (entity.Equals(cells[i].GetEntity()))
				{
					return cells[i];
				}
			}

			return null;
		}

		public void DeselectAll()
		{
			foreach (var cell in cells)
			{
				cell.Deselect();
			}
		}
		#endregion
		
		#region Cleanup
		/// <summary>
		/// Each cell hides its entity's object, raises a deselect event and becomes empty.
		/// </summary>
		public void Cleanup()
		{
			foreach (var cell in cells)
			{
				cell.Clean();
			}
		}
		#endregion
		
		public void SetLevelName(string name)
		{
			levelName.text = name;
		}
	}
}
