/*
 * Checkbox that toggles sounds through AudioManager. Its checkmark is visible only while the sound
 * state is Playing, and it resyncs on enable and after each click.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.UI
{
	public class UISoundsSwitcher : MaskableGraphic, IPointerClickHandler
	{
		public GameObject checkMarkView;
		
		public void OnPointerClick(PointerEventData eventData)
		{
			AudioManager.Instance.ToggleSounds();
			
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
			if (AudioManager.Instance.GetSoundState().Equals(AudioManager.State.Playing))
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
