/*
 * Lets the player find a user either by typing a numeric ID or by shaking the device. An ID search
 * checks the input and rejects the player's own ID. On success it swaps the search dialog for a
 * result dialog holding one new friend button, and OnYesButton then sends a friend request through
 * FriendUtils. A shake search waits for motion or a timeout, gets a location and registers it with
 * the server. If nobody is found, RetryRequest polls with list-only requests until someone
 * appears, time runs out or the connection starts retrying. Found users fill the scroll list from
 * a pool of ten items created on first use.
 */
using System.Collections;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class FriendSearchMenu : FriendMenu.Base
{
	/// <summary>
	/// True while RetryRequest is polling; static, so it can be read without a reference to the
	/// menu.
	/// </summary>
	private static bool isBusy = false;
	public static bool IsBusy
	{
		get { return isBusy; }
	}

	public UIListItemContainer friendButtonItem;
	public SpriteText yourIdView;
	public GameObject friendSearchDialog;
	public GameObject friendSearchResultDialog;
	public UITextField inputText;
	public  UIScrollList scrollList;

	/// <summary>
	/// Result item from the last ID search; InitializeView destroys it.
	/// </summary>
	UIListItemContainer btnItem;
	MessageFriendInfo friendInfo;

	GameObject poolParent;
	List<UIListItemContainer> poolItems;
	List<FriendButton> friendList;

	/// <summary>
	/// shakeWaiting is cleared by the dialog's close button to stop the shake loop; responseWait
	/// blocks a new poll while one is in flight; discover stops polling once friends are shown;
	/// connectionError records that polling stopped because of a server retry.
	/// </summary>
	bool shakeWaiting = false;
	bool responseWait = false;
	bool discover = false;
	bool connectionError = false;

	static bool isRetrying = false;
	public static bool IsRetrying
	{
		get { return isRetrying; }
	}

	public override void CallbackAfterStart()
	{
		// The number pad is used because IDs are numeric.
		inputText.type = TouchScreenKeyboardType.NumberPad;
	}

	public override void RequestMenuOpen()
	{
		InitializeView();

		OpenMenu(HomeMenuController.MenuType.FriendSearch);
		// The custom format pads the ID to 12 digits in groups of four; for example, 123456789
		// shows as 0001-2345-6789.
		yourIdView.Text = Observer.UserProfile.userIdentifier.ToString("0000-0000-0000");
	}

	private void OnTextChanged()
	{
	}

	private void OnSearchButton() {
		long name = 0;
		// Rejects text that does not parse and any value above 999999999999, the largest 12-digit
		// number; for example, 1000000000000 is rejected.
		if(!long.TryParse(inputText.Text, out name)){
			ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_FRIEND_SEARCH_ID_INVALID"));
			ModalDialog.Small.Open(param);
			return;
		}
		else if (999999999999L < name) {
			ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_FRIEND_SEARCH_ID_INVALID"));
			ModalDialog.Small.Open(param);
			return;
		}
		// 自分は不可
		long uId = GameObject.Find ("Observer").GetComponent<Observer>().userProfile.userIdentifier;
		if (name == uId) {
			ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_FRIEND_SEARCH_ID_MYSELF")));
			return;
		}

		MessageSearchUserRequest request = new MessageSearchUserRequest(name);
		// On success the result item is created at y 160 under the result dialog. On failure
		// nothing changes and the search dialog stays visible.
		NetworkManager.Controller.AddRequest( request, (BaseMessage _response) => {
			MessageSearchUserResponse response = _response as MessageSearchUserResponse;
			if( response.Result == ResultCode.SUCCESS ) {
				friendInfo = response.Friend;
				friendSearchDialog.SetActive(false);
				friendSearchResultDialog.SetActive(true);

				btnItem = Instantiate(friendButtonItem, new Vector3(0, 160, 0), Quaternion.identity) as UIListItemContainer;
				btnItem.transform.parent = friendSearchResultDialog.transform;
				FriendButton friendButton = btnItem.GetComponentInChildren<FriendButton>();
				friendButton.Setup(friendInfo);	// プラスボタン表示
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	private void OnShakeSearchButton() {

		// Closing the dialog clears shakeWaiting, which waitShake checks each frame to stop before
		// any location step.
		ModalDialog.Small.Open(
			new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_FRIEND_SHAKE_WAITING"),
											  StaticMessage.GetMessage("$_CLOSE"), () => {
												  shakeWaiting = false;
											  }));

		StartCoroutine(waitShake());
	}

	/// <summary>
	/// Reads the squared magnitude of gyro user acceleration once per frame. A value above 1.0, or
	/// more than 3 seconds of waiting, closes the dialog and ends the loop, and the coroutine then
	/// goes on to GetPosition. Only a manual close returns early without the location step.
	/// </summary>
	IEnumerator waitShake(){
		shakeWaiting = true;
		bool roop = true;
		float waitTime = 0;
		while (roop) {
			float value = Input.gyro.userAcceleration.sqrMagnitude;
			if (!shakeWaiting) {
				roop = false;
				yield break;
			}

			//閾値超えたら終了
			if (value > 1.0f || waitTime > 3.0f) {
				ModalDialog.Small.Close ();
				shakeWaiting = false;
				roop = false;
			}

			waitTime += Time.deltaTime;
			yield return null;
		}

		// GPS情報取得後通信
		yield return StartCoroutine(GetLocationUtility.GetPosition (RequestRegist, () => { }));
	}

	private void OnYesButton() {

		// Uses friendInfo from the last successful ID search.
		FriendUtils.SendRequest(ConstFriend.REQUEST_TYPE_REQUEST, "$_FRIEND_REQUEST_SEND", "$_FRIEND_REQUEST_SENDED",
							    friendInfo.Name, friendInfo.UserIdentifier, OnRequestResponse);

	}

	// 確認
	private void OnRequestResponse(MessageRequestFriendResponse response)
	{
		if (response.Result == ResultCode.SUCCESS) {
			// Expiring the friend list cache makes FriendMenu refetch when it is requested next.
			MessageCacheData.SetExpired(MessageCacheData.Key.FriendList);
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.Friend);
		}
	}

	private void OnNoButton() {
		InitializeView();
	}

	/// <summary>
	/// Returns to the search dialog: it destroys the last result item and moves pooled shake
	/// results back under poolParent, inactive.
	/// </summary>
	private void InitializeView() {
		if (btnItem != null) {
			Destroy(btnItem.gameObject);
		}

		if (poolItems != null && friendList != null) {
			foreach (var item in poolItems) {
				item.transform.parent = poolParent.transform;
				item.gameObject.SetActive(false);
			}
		}
		friendSearchDialog.SetActive(true);
		friendSearchResultDialog.SetActive(false);
	}

	private void RequestRegist() {
		// Sends the last reading from Input.location, with each coordinate as text.
		string latitude  = Input.location.lastData.latitude.ToString();
		string longitude = Input.location.lastData.longitude.ToString();
		MessageShakeFriendsRequest request = new MessageShakeFriendsRequest(ConstFriend.REQUEST_SHAKE_REGISTER, latitude, longitude);
		SendProtocol(request);
	}

	/// <summary>
	/// Shared by registration and polling. It clears discover, then sends the request. responseWait
	/// is cleared in every callback, success or not, so RetryRequest can send the next poll.
	/// </summary>
	private void SendProtocol(MessageShakeFriendsRequest request){
		discover = false;
		NetworkManager.Controller.AddRequest( request, (BaseMessage _response) => {
			MessageShakeFriendsResponse response = _response as MessageShakeFriendsResponse;
			if( response.Result == ResultCode.SUCCESS) {
				if (response.Friends.Count > 0) {
					discover = true;
					viewFriends(response.Friends);
				}
				else {
					// Only register responses start RetryRequest, so an empty list-only response
					// never starts a second polling loop.
					if (ConstFriend.REQUEST_SHAKE_REGISTER == request.Status) {
						StartCoroutine(RetryRequest());
					}
					if (connectionError) {
						ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_FRIEND_SHAKE_NOTFOUND")));
					}
				}
			}
			responseWait = false;
		});
		NetworkManager.Controller.PostRequest ();
	}

	/// <summary>
	/// Creates ten pooled items and their FriendButtons on the first call only, then fills the
	/// scroll list in order. Each entry's State is set to STATE_NONE and its request button
	/// re-enabled before Setup.
	/// </summary>
	private void viewFriends(List<MessageFriendInfo> friends) {

		if (poolItems == null && friendList == null) {
			poolItems = new List<UIListItemContainer> ();
			friendList = new List<FriendButton> ();
			poolParent = new GameObject ();
			poolParent.name = "poolParent";
			poolParent.transform.parent = this.gameObject.transform;

			int cnt = 0;
			while(cnt++ < 10)
			{
				UIListItemContainer item = Instantiate(friendButtonItem, Vector3.zero, Quaternion.identity) as UIListItemContainer;
				poolItems.Add(item);
				FriendButton btn = item.GetComponentInChildren<FriendButton>();
				friendList.Add(btn);

				item.transform.parent = poolParent.transform;
				item.gameObject.SetActive(false);
			}
		}

		int i = 0;
		friendSearchDialog.SetActive(false);
		scrollList.ClearList(false);
		foreach (MessageFriendInfo fInfo in friends) {
			poolItems[i].gameObject.SetActive(true);
			fInfo.State = ConstFriend.STATE_NONE;
			if(!friendList[i].requestButton.controlIsEnabled) {
				friendList[i].requestButton.controlIsEnabled = true;
			}
			friendList[i].Setup(fInfo);
			scrollList.AddItem(poolItems[i]);
			i++;
		}
		scrollList.RepositionItems();
	}

	/// <summary>
	/// Loops once per second. When at least five seconds have passed since the last poll and none
	/// is in flight, it sends a list-only request with zero coordinates. It stops on
	/// ServerConnection.IsRetrying, on discover, or once sum reaches 30 with no poll pending.
	/// Example: polls go out at sums 5, 10, 15, 20, 25 and 30; the poll branch wins at 30, so the
	/// not-found dialog appears at 31 at the earliest, once that last response is back.
	/// </summary>
	IEnumerator RetryRequest(){
		int waitCount = 0;
		int sum = 0;
		connectionError = false;
		isBusy = true;

		while ((true)) {
			//リトライ中にサーバ通信でエラーが起きたら中止
			if (ServerConnection.IsRetrying) {
				connectionError = true;
				yield return null;
				break;
			}
			//条件クリアするまでループ
			if (!responseWait && waitCount >= 5) {
				MessageShakeFriendsRequest request = new MessageShakeFriendsRequest(ConstFriend.REQUEST_SHAKE_GET_LIST_ONLY, "0", "0");
				SendProtocol(request);
				waitCount = 0;
				responseWait = true;
			}
			//30秒リトライしたら中止
			else if (!responseWait && sum >= 30) {
				ModalDialog.Small.Open(new ModalDialog.ResponseParameter(StaticMessage.GetMessage("$_FRIEND_SHAKE_NOTFOUND")));
				break;
			}

			if (discover) {
				break;
			}
			yield return new WaitForSeconds(1.0f);
			waitCount++;
			sum++;
		}
		isBusy = false;
	}
}
