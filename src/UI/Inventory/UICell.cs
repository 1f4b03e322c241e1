/*
 * An inventory slot that shows an entity's sprite, animates it into place when the entity is
 * pushed in, and handles taps for selection and combining. A tap on a filled cell while another
 * cell is selected either combines the two entities, when the selected entity's combine partner
 * equals this one, or moves the selection here. Selection changes are announced through
 * EventsManager using two event objects cached in Start. The _locked flag keeps the cell from
 * being selected while the pickup animation runs.
 */
using DG.Tweening;
using Game.Components;
using Game.Data;
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Game.UI.Inventory
{
	public class UICell : MaskableGraphic, IPointerClickHandler
	{
		public Image entityIconComponent;
		public GameObject selectionView;

		private Toggle _toggleComponent;
		private Entity _entity;
		private bool _selected;
		private SelectCellEvent _cellSelectEventData;
		private DeselectCellEvent _cellDeselectEventData;
		/// <summary>
		/// Set by PushEntity and cleared once the entity is in place and EntityPickedEvent has
		/// fired; Select ignores the cell while it is true.
		/// </summary>
		private bool _locked;

		/// <summary>
		/// Largest width or height, in pixels, that an icon keeps after fitting.
		/// </summary>
		private float cellSize = 130;

		#region MaskableGraphic

		protected override void Start()
		{
			base.Start();

			// Created once and reused by every Select and Deselect, which only overwrite their
			// entity field before triggering.
			_cellSelectEventData = new SelectCellEvent();
			_cellDeselectEventData = new DeselectCellEvent();
		}

		#endregion

		#region Entitiy
		public Entity GetEntity()
		{
			return _entity;
		}

		private void SetEntity(Entity targetEntity)
		{
			_entity = targetEntity;
		}

		public  void PushEntity(Entity entity, bool silent)
		{
			_locked = true;

			SetEntity(entity);

			// Keeps the entity's world x and y but the icon's own z, so the icon starts over the
			// entity before it moves into the slot.
			var p = entity.transform.position;
			p.z = entityIconComponent.transform.position.z;
			entityIconComponent.sprite = entity.GetDrawable();
			entityIconComponent.SetNativeSize();
			entityIconComponent.enabled = true;
			entityIconComponent.transform.position = p;

			// Fits the sprite inside cellSize while keeping its aspect ratio. For example, a
			// 260x130 sprite has width > height and 260 > 130, so height becomes (130/260)*130 =
			// 65 and width becomes 130. A 100x80 sprite stays the same.
			var x = entity.GetDrawable().rect.width;
			var y = entity.GetDrawable().rect.height;

			if (x > y)
			{
				if (x > cellSize)
				{
					y = (cellSize / x) * y;
					x = cellSize;
				} 
			}
			else
			{
				if (y > cellSize)
				{
					x = (cellSize / y) * x;
					y = cellSize;
				}
			}

			// Animated path: over 0.5s the icon grows to twice the fitted size and moves to world
			// (0,1,20). After a 0.7s delay it moves back to the slot's local origin and shrinks to
			// the fitted size over 1s. The pickup event fires, and the lock clears, only when that
			// move completes.
			if (!silent)
			{
				entityIconComponent.rectTransform.DOSizeDelta(new Vector2(x * 2, y * 2), 0.5f);
				entityIconComponent.transform.DOMove(new Vector3(0.0f, 1.0f, 20.0f), 0.5f);
				entityIconComponent.transform.DOLocalMove(Vector3.zero, 1.0f).SetDelay(0.7f).OnComplete(delegate()
				{
					EventsManager.Instance.TriggerEvent(new EntityPickedEvent {entity = entity});
					_locked = false;
				});
				entityIconComponent.rectTransform.DOSizeDelta(new Vector2(x, y), 1.0f).SetDelay(0.7f);
			}
			else
			{
				// Silent path: places the icon at once and fires the pickup event synchronously,
				// so the lock is released before PushEntity returns.
				entityIconComponent.rectTransform.sizeDelta = new Vector2(x, y);
				entityIconComponent.transform.localPosition = Vector3.zero;

				EventsManager.Instance.TriggerEvent(new EntityPickedEvent {entity = entity});

				_locked = false;
			}
			
		}

		public bool Empty()
		{
			return _entity == null;
		}
		#endregion

		#region Selection
		public void Select()
		{
			// Empty cells and cells still animating cannot be selected.
			if (_entity != null && !_locked)
			{
				_selected = true;
				selectionView.SetActive(true);

				_cellSelectEventData.entity = _entity;
				EventsManager.Instance.TriggerEvent(_cellSelectEventData);
			}
		}

		/// <summary>
		/// Runs unconditionally and raises DeselectCellEvent even if the cell was not selected; the
		/// entity is null when the cell is empty.
		/// </summary>
		public void Deselect()
		{
			_selected = false;
			selectionView.SetActive(false);
			
			_cellDeselectEventData.entity = _entity;
			EventsManager.Instance.TriggerEvent(_cellDeselectEventData);
		}

		public bool Selected()
		{
			// A leftover selection flag does not count once the cell has no entity.
			return _entity != null && _selected;
		}
		#endregion

		#region Caching
		/// <summary>
		/// Hides the entity's GameObject rather than destroying it, deselects the cell (which
		/// raises DeselectCellEvent), then empties the slot and hides the icon.
		/// </summary>
		public void Clean()
		{
			if (GetEntity() != null)
			{
				GetEntity().gameObject.SetActive(false);
			}

			Deselect();
			SetEntity(null);
			entityIconComponent.enabled = false;
		}
		#endregion

		#region Events
		/// <summary>
		/// A tap on a selected cell deselects it, and a tap on an empty cell does nothing.
		/// </summary>
		public void OnPointerClick(PointerEventData eventData)
		{
			if (!_selected)
			{
				if (!Empty())
				{
					var cell = UIManager.Instance.GetInventoryController().SelectedCell();

					if (cell != null)
					{
						var combineWith = cell.GetEntity().GetCombineWith();
						// The combine result comes from this cell's entity. Both entities are
						// used, and the result is picked up in their place.
						if (combineWith != null && cell.GetEntity().EqualsCombineWith(GetEntity()))
						{
							var combineResult = GetEntity().combineResult;

							cell.GetEntity().Use(true);
							GetEntity().Use(true);

							combineResult.Pickup(true);
						}
						else
						{
							cell.Deselect();
							Select();
						}
					}
					else
					{
						Select();
					}
				}
			}
			else
			{
				Deselect();
			}
		}
		#endregion

		#region Uty

		/// <summary>
		/// Left empty so no mesh is built; the component only serves as an area that receives
		/// pointer clicks.
		/// </summary>
		protected override void UpdateGeometry()
		{
			
		}

		#endregion	
	}
}
