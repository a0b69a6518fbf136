/*
 * Lists the candidates the server returns as friend buttons and keeps their identifiers, so one
 * bulk request can go to all of them. The menu opens only after a successful candidate response.
 * An empty list disables the request button and shows DisableText. After a successful bulk
 * request, dismissing the dialog disables the button.
 */
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class HatsutomoCampaignMenu : MenuBase {
	public UIButton RequestButton;
	public UIScrollList scrollList;
	public UnityEngine.GameObject DisableText;
	public UIListItemContainer FriendButtonItem;
	private List<long> UserIdentifiers = new List<long>();

	public override void CallbackAfterStart()
	{

	}

	public override void RequestMenuOpen()
	{
		MessageGetHatsutomoCandidateRequest request = new MessageGetHatsutomoCandidateRequest();
		NetworkManager.Controller.AddRequest(request, (BaseMessage _response) => {
			MessageGetHatsutomoCandidateResponse response = _response as MessageGetHatsutomoCandidateResponse;
			if (response.Result == ResultCode.SUCCESS) {
				UserIdentifiers.Clear();
				// Passes true so old items are destroyed, since each open instantiates new ones.
				scrollList.ClearList(true);
				List<MessageFriendInfo> friends = response.Friends;
				foreach (MessageFriendInfo friend in friends) {
					UIListItemContainer item = Instantiate(FriendButtonItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
					FriendButton friendButton = item.GetComponentInChildren<FriendButton>();
					friendButton.Setup(friend, true);
					scrollList.AddItem(item);
					UserIdentifiers.Add(friend.UserIdentifier);
				}

				if (UserIdentifiers.Count == 0) {
					RequestButton.controlIsEnabled = false;
					DisableText.SetActive(true);
				}
				else {
					RequestButton.controlIsEnabled = true;
					DisableText.SetActive(false);
				}
				OpenMenu(HomeMenuController.MenuType.HatsutomoCampaign);
			}
		});
		NetworkManager.Controller.PostRequest();
	}
	private void OnRequestButton() {
		MessageBulkRequestHatsutomoRequest request = new MessageBulkRequestHatsutomoRequest();
		// Sends the stored list itself; the next open clears and refills it.
		request.UserIdentifiers = UserIdentifiers;
		NetworkManager.Controller.AddRequest(request, (BaseMessage _response) => {
			MessageBulkRequestHatsutomoResponse response = _response as MessageBulkRequestHatsutomoResponse;
			if (response.Result == ResultCode.SUCCESS) {
				ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter("$_HATSUTOMO_CAMPAIGN_REQUEST_SENDED",
					() => {
					RequestButton.controlIsEnabled = false;
				}
				);
				ModalDialog.Small.Open(param);
			}
		});
		NetworkManager.Controller.PostRequest();
	}
}
