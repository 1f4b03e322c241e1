/*
 * Menu screen whose Continue button hands control to GameManager.ContinuePlaying.
 */
using Game.Managers;
using UnityEngine;

namespace Game.UI
{
	public class UIMenuScreen : UIScreen
	{
		public void Continue()
		{
			GameManager.Instance.ContinuePlaying();
		}

		public void More()
		{
			Application.OpenURL("");
		}

		public void Rate()
		{
			Application.OpenURL("");
		}
	}
}
