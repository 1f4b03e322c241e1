/*
 * Quit dialog: Continue only hides the current dialog, while Quit closes the application.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Dialogs
{
	public class UIQuitDialog : UIDialog
	{
		public void Continue()
		{
			UIManager.Instance.HideDialog();
		}

		public void Quit()
		{
			Application.Quit();
		}
	}
}
