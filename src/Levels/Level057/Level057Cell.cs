/*
 * A tile in a swap-and-rotate picture puzzle. A click is passed to the controller only while the
 * controller is enabled, and the controller answers with Select, Rotate or Switch. Each of these
 * disables the controller for as long as its tweens run. Rotate and Switch end by calling
 * controller.Check, which turns input back on unless the puzzle is solved.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Game.Levels.Level057
{
	[RequireComponent(typeof(SpriteRenderer))]
	public class Level057Cell : Behaviours.CacheBehaviour, IPointerClickHandler
	{
		#region Properties
		public Sprite CellSprite { get{ return _spriteRenderer.sprite; } set{ _spriteRenderer.sprite = value; } }
		/// <summary>
		/// Quarter turns from 0 to 3; setting it snaps the transform at once with no tween, so 3
		/// gives a local z angle of 270 degrees, which SwitchFast and Shuffle rely on.
		/// </summary>
		public int Rotation
		{
			get { return _rotation; }
			set
			{
				_rotation = value;
				_transform.localRotation = Quaternion.Euler(0f, 0f, _rotation * 90f);
			}
		}
		#endregion

		#region Fields
		public Sprite _requiredSprite;
		public SpriteRenderer shadowRenderer;

		public Level057Controller controller;

		private int _rotation;
		private Vector3 _selectedScale = new Vector3(1.2f, 1.2f, 1f);
		#endregion

		public void Select()
		{
			shadowRenderer.gameObject.SetActive(true);
			shadowRenderer.transform.SetParent(_transform);
			// The shadow is moved behind the cell and starts transparent, then fades in while the
			// cell lifts and grows.
			shadowRenderer.color = Color.clear;
			shadowRenderer.transform.localPosition = Vector3.forward * 0.1f;
			shadowRenderer.DOColor(Color.white, 0.2f);
			controller.enabled = false;
			_transform.DOLocalMoveZ(-0.5f, 0.2f);
			_transform.DOScale(_selectedScale, 0.2f).OnComplete(() =>
			{
				controller.enabled = true;
			});
		}

		public void Rotate()
		{
			controller.enabled = false;
			_rotation ++;
			// Wraps 3 back to 0, so four rotations return a cell to its starting orientation.
			if(_rotation == 4) _rotation = 0;
			_transform.DOLocalRotate(Vector3.forward * _rotation * 90f, 0.2f);
			_transform.DOLocalMoveZ(-0.1f, 0.2f);
			_transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
			{
				shadowRenderer.gameObject.SetActive(false);
				controller.Check();
			});
		}

		public void Switch(Level057Cell targetCell)
		{
			controller.enabled = false;
			targetCell.transform.DOScale(Vector3.one * 0.5f, 0.2f);
			_transform.DOLocalMoveZ(-0.1f, 0.2f);
			_transform.DOScale(Vector3.one * 0.5f, 0.2f).OnComplete(() =>
			{
				shadowRenderer.gameObject.SetActive(false);
				// Content is exchanged while both cells are shrunk to half size, so the swap is
				// hidden before they grow back.
				SwitchFast(targetCell);
				targetCell.transform.DOScale(Vector3.one, 0.2f);
				_transform.DOScale(Vector3.one, 0.2f).OnComplete(() =>
				{
					controller.Check();
				});
			});
		}

		public void SwitchFast(Level057Cell targetCell)
		{
			var sprite = CellSprite;
			CellSprite = targetCell.CellSprite;
			targetCell.CellSprite = sprite;
			var rotation = Rotation;
			Rotation = targetCell.Rotation;
			targetCell.Rotation = rotation;
		}

		public bool Valid()
		{
			// A cell counts as solved only when it shows its required sprite and has no rotation
			// left.
			return _requiredSprite.Equals(CellSprite) && _rotation == 0;
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			if(controller.enabled)
			{
				controller.SelectCell(this);
			}
		}
	}
}
