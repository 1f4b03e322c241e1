/*
 * Rate-prompt dialog: both buttons hide the dialog, save a preference change and call
 * ApplyDataChanges. Later raises rateLevel by 20, and Rate marks the game as rated and opens the
 * store page.
 */
using Game.Managers;
using UnityEngine;
using UnityEngine.UI;

namespace Game.UI.Dialogs
{
	public class UIRateDialog : UIDialog
	{
		public void Later()
		{
			UIManager.Instance.HideDialog();

			GameManager.Instance.GetPreferencesData().rateLevel += 20;
			GameManager.Instance.GetPreferencesData().Save();

			GameManager.Instance.ApplyDataChanges();
		}

		public void Rate()
		{
			UIManager.Instance.HideDialog();

			GameManager.Instance.GetPreferencesData().rated = true;
			GameManager.Instance.GetPreferencesData().Save();

			GameManager.Instance.ApplyDataChanges();

			Application.OpenURL(string.Format("market://details?id={0}", "com.belvero.doors_challenge2"));
		}
	}
}
