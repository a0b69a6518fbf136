/*
 * Wraps a friend request in two modal dialogs: a confirmation that names the friend, then, after a
 * successful response, a result message. SendRequest only opens the confirmation. Accepting it
 * calls SendRequestConfirm, which posts the request and logs analytics for the send and accept
 * types. IsBusy stays true from the time the request is queued until the result dialog is
 * dismissed or a failed response has been handed to the callback.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class FriendUtils {
	public delegate void RequestFriendResponseCallback(MessageRequestFriendResponse response);
	public delegate void RequestFriendCancelCallback();
	private static bool isBusy = false;

	public static bool IsBusy
	{
		get { return isBusy; }
		private set { }
	}

	/// <summary>
	/// The shorter overloads pass no cancel callback and 0 for isResult.
	/// </summary>
	public static void SendRequest(int requestType, string confirmMsg, string okMsg, string friendName,
	                        long friendUserIdentifier, RequestFriendResponseCallback callback) {
		SendRequest (requestType, confirmMsg, okMsg, friendName, friendUserIdentifier, callback, null, 0);
	}

	public static void SendRequest(int requestType, string confirmMsg, string okMsg, string friendName,
	                        long friendUserIdentifier, RequestFriendResponseCallback callback, RequestFriendCancelCallback cancelCallback) {
		SendRequest (requestType, confirmMsg, okMsg, friendName, friendUserIdentifier, callback, cancelCallback, 0);
	}

public static void SendRequest(int requestType, string confirmMsg, string okMsg, string friendName,
	                        long friendUserIdentifier, RequestFriendResponseCallback callback, RequestFriendCancelCallback cancelCallback, int isResult) {

		// The text is confirmMsg formatted with the friend name, two line breaks, then the
		// $_CONFIRM message. Cancelling invokes cancelCallback only when one was given.
		ModalDialog.ResponseParameter param = new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage(confirmMsg), friendName) + CommonUtils.NewLine(2) + StaticMessage.GetMessage("$_CONFIRM"),
			() => {
				SendRequestConfirm(requestType, okMsg,  friendName, friendUserIdentifier, callback, isResult);
			},
			() => {
				if (cancelCallback != null) {
					cancelCallback();
				}
			});
		ModalDialog.Small.Open (param);
	}

	private static void SendRequestConfirm(int requestType, string okMsg, string friendName,
	                                long friendUserIdentifier, RequestFriendResponseCallback callback, int isResult) {
		isBusy = true;
		MessageRequestFriendRequest request = new MessageRequestFriendRequest(friendUserIdentifier, requestType, isResult);
		NetworkManager.Controller.AddRequest( request, (BaseMessage _response) => {
			MessageRequestFriendResponse response = _response as MessageRequestFriendResponse;
			if( response.Result == ResultCode.SUCCESS) {
				if (requestType == ConstFriend.REQUEST_TYPE_REQUEST) {
					AnalyticsManager.FriendRequestSent(friendUserIdentifier);
				} else if (requestType == ConstFriend.REQUEST_TYPE_ACCEPT) {
					AnalyticsManager.FriendRequestAccepted(friendUserIdentifier);
				}
				// On success the callback runs only after the player dismisses the result dialog;
				// on failure it runs at once, with no dialog.
				ModalDialog.ResponseParameter param2 = new ModalDialog.ResponseParameter(string.Format(StaticMessage.GetMessage(okMsg), friendName),
					() => {
						if (callback != null) {
							callback(response);
						}
						isBusy = false;
					} );
				ModalDialog.Small.Open(param2);
			}
			else {
				if (callback != null) {
					callback(response);
				}
				isBusy = false;
			}
		}); 
		NetworkManager.Controller.PostRequest();
	}
}
