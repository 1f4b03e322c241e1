/*
 * Level-select button. Load stores the level data, writes its id as a zero-padded label and styles
 * the button. OnEnable restyles it, so state changes show when the menu reopens. A click raises
 * LoadLevelEvent for any level that is not Closed.
 */
using Game.Data;
using Game.Managers;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI
{
	public class UILevelButton : MonoBehaviour, IPointerClickHandler
	{
		public Sprite openedSprite;
		public Sprite closedSprite;
		public Color openedColor;
		public Color closedColor;
		public GameObject completedCheckmark;
		public TextMeshProUGUI label;
		
		private LevelData _data;
		private Image _imageComponent;
		
		private void Awake()
		{
			_imageComponent = GetComponent<Image>();
		}

		private void OnEnable()
		{
			UpdateState();
		}

		public void Load(LevelData data)
		{
			_data = data;

			// D3 pads the id to at least three digits: 7 becomes "007", and 1234 stays "1234".
			label.text = string.Format("{0:D3}", _data.id);
			
			UpdateState();
		}

		public void UpdateState()
		{
			// Before Load has been called there is no data, so nothing is styled.
			if (_data != null)
			{
				// Only Closed gets the closed sprite and color; every other state, including
				// Completed, looks opened.
				if (_data.state.Equals(LevelData.State.Closed))
				{
					_imageComponent.sprite = closedSprite;
					label.color = closedColor;
				}
				else
				{
					_imageComponent.sprite = openedSprite;
					label.color = openedColor;
				}

				// The checkmark is visible only for Completed.
				if (_data.state.Equals(LevelData.State.Completed))
				{
					completedCheckmark.SetActive(true);
				}
				else
				{
					completedCheckmark.SetActive(false);
				}
			}
		}

		public void OnPointerClick(PointerEventData eventData)
		{
			if (!_data.state.Equals(LevelData.State.Closed))
			{
				EventsManager.Instance.TriggerEvent(new LoadLevelEvent {level = _data});
			}
		}
	}
}
