/*
 * Shows a three-button greeting shortcut dialog, waits until any button is pressed, then destroys
 * its own object. Yes opens the greeting shortcut menu, Detail loads the friend scene on its
 * greeting-receive view, and Close does nothing more.
 */
using System.Collections;
using System.Collections.Generic;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// フレンドへの挨拶一括送信に使用するクラス
/// </summary>
public class FriendGreetingAll : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Start処理
	/// ダイアログの処理が終わった時に自分を破棄する
	/// </summary>
	private IEnumerator Start()
	{
		yield return this.StartCoroutine(ConfirmFriendGreetingAll());

		//あとはダイアログが破棄するので
		UnityEngine.Object.Destroy( this.gameObject );
	}

	/// <summary>
	/// 挨拶一括送信ショートカットのコールバック処理
	/// </summary>
	private IEnumerator ConfirmFriendGreetingAll()
	{
		// Every button callback sets both flags, so the coroutine always ends right after the wait
		// and the code after the isExit check is never reached.
		bool isBusy = true;
		bool isExit = false;
		
		ModalDialogS.ResponseParameterS param = new ModalDialogS.ResponseParameterS();
		param.text = "$_FRIEND_GREETING_SHORTCUT";
		param.buttonAText = "$_MODALDIALOG_YES";
		param.buttonACallback = () => {
			// 押下したら挨拶一括送信画面へ
			HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.FriendGreetingShortcut );

			isBusy = false;
			isExit = true;
		};
		param.buttonBText = "$_COMMON_DETAIL";
		param.buttonBCallback = () => {
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Friend, HomeMenuController.MenuType.FriendGreetingReceive );
			isBusy = false;
			isExit = true;
		};
		param.buttonCText = "$_CLOSE";
		param.buttonCCallback = () => {
			isBusy = false;
			isExit = true;
		};
		ModalDialog.Small.Open( param );

		while( isBusy )
		{
			yield return null;
		}

		if( isExit )
		{
			// 処理終了
			yield break;
		}

		// ダイアログが破棄されるので自動で進行し、最終的に自動で破棄する
		yield break;
	}
}
