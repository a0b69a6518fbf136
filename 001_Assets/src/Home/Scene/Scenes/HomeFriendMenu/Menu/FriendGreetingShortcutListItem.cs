/*
 * Handles one row of the greeting shortcut list. Setup stores the message id and shows its text. A
 * press asks for confirmation, then sends that greeting to all friends in one server request. A
 * busy flag blocks repeat presses until the coroutine ends, on every path. Afterwards it shows a
 * result dialog, notifies InformationMenu if an instance exists, and returns to the Home menu.
 */
using UnityEngine;
using System.Collections;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class FriendGreetingShortcutListItem : MonoBehaviour {
	public SpriteText greetingMessage;
	private int greetingMessageId;
	private bool isBusy = false;

	public void Setup(MessageFriendGreetingMessage info) {
		greetingMessage.Text = info.Message;
		greetingMessageId = info.Id;
	}


	public void OnButton() {
		if (isBusy) {
			return;
		}
		isBusy = true;

		StartCoroutine(SendMessageAll());
	}

	/// <summary>
	/// isExit records the No choice. The dialog callbacks end the wait loop below, which polls once
	/// per frame.
	/// </summary>
	private IEnumerator SendMessageAll() {
		bool isExit = false;
		{
			bool isWait = true;
			ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter();
			param.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_ALL_CONFIRM"), greetingMessage.Text);
			param.buttonType = ModalDialog.Button.YesNo;
			param.yesButtonText = StaticMessage.GetMessage("$_FRIEND_BTN_SEND");
			param.noButtonText = StaticMessage.GetMessage("$_FRIEND_BTN_BACK");
			param.noButtonCallback = delegate() {
				isWait = false;
				isExit = true;
			};
			param.yesButtonCallback = delegate() {
				isWait = false;
			};
			ModalDialog.Small.Open(param);
			while (isWait) {
				yield return null;
			}
		}

		if (isExit) {
			isBusy = false;
			yield break;
		}

		MessageSetFriendGreetingAllResponse response = null;
		// The send request and the resource request from PlayerUpdater.AddResources go out in the
		// same post.
		NetworkManager.Controller.AddRequest(new MessageSetFriendGreetingAllRequest(greetingMessageId), delegate(BaseMessage _response) {
			response = _response as MessageSetFriendGreetingAllResponse;
		});
		PlayerUpdater.AddResources();
		yield return StartCoroutine(ServerConnection.PostRequest());

		// A failure result code clears the busy flag and returns to Home without a dialog. A null
		// response skips this branch and the result dialog, but still notifies InformationMenu.
		if (response != null && response.Result != ResultCode.SUCCESS) {
			isBusy = false;
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
			yield break;
		}

		if (response != null) {
			bool isWait = true;
			ModalDialogSNS.ResponseParameterSNS param = new ModalDialogSNS.ResponseParameterSNS();
			param.buttonType = ModalDialog.Button.Yes;
			param.alignmentType = SpriteText.Alignment_Type.Center;
			// A GetBonus value of 1 selects the bonus text; any other value shows the plain
			// success text.
			if (response.GetBonus == 1) {
				param.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_ALL_GOT_BONUS"));
			}
			else {
				param.text = string.Format(StaticMessage.GetMessage("$_FRIENDGREETING_ALL_RESULT_OK"));
			}
			param.yesButtonCallback = delegate() {
				isWait = false;
			};
			ModalDialog.SNS.Open(param);
			while (isWait) {
				yield return null;
			}
		}

		{
			InformationMenu instance = InformationMenu.Instance;
			if (instance != null) {
				instance.SendFriendGreetingAll();
			}
		}

		isBusy = false;
		HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Home);
	}
}
