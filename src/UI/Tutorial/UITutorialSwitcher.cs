/*
 * Checkbox that flips the showTutorial preference, saves it and applies the change, then syncs the
 * checkmark. The checkmark also resyncs on each enable, so it reflects changes made elsewhere.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI.Tutorial
{
	public class UITutorialSwitcher : MaskableGraphic, IPointerClickHandler
	{
		public GameObject checkMarkView;

		public void OnPointerClick(PointerEventData eventData)
		{
			GameManager.Instance.GetPreferencesData().showTutorial = !GameManager.Instance.GetPreferencesData().showTutorial;
			GameManager.Instance.GetPreferencesData().Save();

			GameManager.Instance.ApplyDataChanges();
			
			UpdateState();
		}

		protected override void OnEnable()
		{
			base.OnEnable();
			
			UpdateState();
		}
		
		/// <summary>
		/// Left empty so no mesh is built; the graphic only receives clicks.
		/// </summary>
		protected override void UpdateGeometry()
		{
			
		}

		private void UpdateState()
		{
			if (GameManager.Instance.GetPreferencesData().showTutorial)
			{
				checkMarkView.SetActive(true);
			}
			else
			{
				checkMarkView.SetActive(false);
			}
		}
	}
}
