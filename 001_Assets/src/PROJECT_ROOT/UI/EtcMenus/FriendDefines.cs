// フレンド関連の値(サーバの request_type / state / greeting / status と同じ値)

/// <summary>フレンド申請の種類(MessageRequestFriendRequest の request_type). FriendButton が 1:申請 2:承認 3:拒否 4:取消 5:解除 を送る.</summary>
public enum FriendActionRequestType {
	SEND_INVITE = 1,	// 申請
	SEND_ACCEPT = 2,	// 承認
}

/// <summary>フレンドの状態(MessageFriendInfo.State / MessageRequestFriendResponse.State).</summary>
public class FriendState {
	public enum Enum {
		Nothing = 0,	// 関係なし
		Friend = 1,		// フレンド
		Waiting = 2,	// 申請して承認待ち
		Wait = 3,		// 申請を受けて承認待ち
		Reject = 4,		// 拒否された
		Refuse = 5,		// 拒否した(申請ボタンを出す)
	}
}

/// <summary>あいさつの状態(MessageFriendInfo.Greeting). 1 であいさつを送れる(FriendButton / FriendGreetingReceiveMenu).</summary>
public enum FriendGreetingState {
	NOTHING = 1,	// まだあいさつしていない
}

/// <summary>シェイク検索の段階(MessageShakeFriendsRequest.Status).</summary>
public enum FriendSearchStatus {
	REQUEST = 1,	// 位置を登録して検索開始
	SEARCH = 2,		// 相手が見つかるまで再検索
}
