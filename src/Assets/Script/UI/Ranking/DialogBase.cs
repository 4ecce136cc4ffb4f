/*
 * A single message dialog reached through the static main, which Awake sets while hiding the
 * window. DialogOpen shows the text and resets the close button so that the button only hides the
 * window again.
 */
using UnityEngine;

public class DialogBase : MonoBehaviour {
	public enum DIALOG_TYPE
	{
		NORMAL,		//閉じるボタンだけ。
	};

	//godparent用。
	public static DialogBase main;

	//ダイアログの窓。
	[SerializeField]
	private GameObject window;

	//メッセージ。
	[SerializeField]
	private UILabel messageLabel;

	//閉じるボタン。
	[SerializeField]
	private UIButton closeButton;

	private void Awake() {
		main = this;
		window.SetActive (false);
	}

	//ダイアログを開く。
	public void DialogOpen(string message, bool flag, DIALOG_TYPE type)
	{
		messageLabel.text = message;
		window.SetActive (true);

		//閉じるボタンの設定。
		closeButton.onClick.Clear ();
		closeButton.onClick.Add (new EventDelegate (delegate () {
			window.SetActive (false);
		}));
	}
}
