/*
 * Opens a shared on-screen keyboard when clicked and waits for its events. While the keyboard is
 * open, this object's collider stays off; a hide event turns it back on. A success event completes
 * the level and disables both the component and its collider.
 */
using UnityEngine;
using UnityEngine.EventSystems;

using DG.Tweening;

using Game.Behaviours;
using Game.Managers;
using Game.Components;

namespace Game.Levels.Level056
{
	/* -------------------------------------------------------------------------- */
	/*                               Level056Keyboard                             */
	/* -------------------------------------------------------------------------- */
	[RequireComponent(typeof(Collider2D))]
	public class Level056Keyboard : CacheBehaviour, IPointerClickHandler
	{
		public KeyboardController keyboard;

		public override void Start()
		{
			base.Start();

			// The keyboard is looked up in the scene at Start, replacing whatever was set in the
			// inspector.
			this.keyboard = FindObjectOfType(typeof(KeyboardController)) as KeyboardController;
		}

		public override void OnEnable()
		{
			// Listeners are added only when the events manager exists, and OnDisable removes the
			// same pair, so disabling the component stops further event handling.
			if (EventsManager.Instance)
			{
				EventsManager.Instance.AddListener<KeyboardHideEvent>(OnKeyboardHide);
				EventsManager.Instance.AddListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
			} 
		}
 
		public override void OnDisable()
		{
			if (EventsManager.Instance) 
			{
				EventsManager.Instance.RemoveListener<KeyboardHideEvent>(OnKeyboardHide);
				EventsManager.Instance.RemoveListener<KeyboardSuccessEvent>(OnKeyboardSuccess);
			} 
		}

		void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
		{
			this.keyboard.Show();
			// The collider goes off so the keyboard can't be reopened until a hide event arrives.
			this._collider2D.enabled = false;
		}

		private void OnKeyboardHide(KeyboardHideEvent eventData)
		{
			this._collider2D.enabled = true;
		}

		private void OnKeyboardSuccess(KeyboardSuccessEvent eventData)
		{
			AudioManager.Instance.PlaySound("OpenDoors");
			GameManager.Instance.CompleteLevel();

			// Disabling the component runs OnDisable, which removes both listeners, so later
			// keyboard events do nothing here.
			this.enabled = false;
			this._collider2D.enabled = false;
		}
	}
}
