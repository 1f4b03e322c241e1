/*
 * Help dialog whose Continue action just closes the open dialog.
 */
using Game.Managers;


namespace Game.UI.Dialogs {
    public class UIHelpDialog : UIDialog {
    	public void Continue() {
            UIManager.Instance.HideDialog();
    	}
    }
}
