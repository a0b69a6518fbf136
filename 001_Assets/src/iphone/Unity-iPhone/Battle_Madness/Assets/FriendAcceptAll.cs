/*
 * One-shot object that asks whether to accept all friend requests, sends the bulk accept, lists
 * the accepted names, runs the first-friend reward flow if there is one, then raises Callback and
 * destroys itself. Start waits for ConfirmAcceptAll to finish. Each step waits by checking, once a
 * frame, a local flag that the dialog buttons or component callbacks clear.
 */
using System.Collections;
using System.Text;
using System.Collections.Generic;
using E = Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// フレンドリクエストを一括承認するクラス.
/// </summary>
public class FriendAcceptAll : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// Raised only after a successful bulk accept. Detail, close and failed requests skip it.
	/// </summary>
	public event System.Action Callback;

	private IEnumerator Start()
	{
		yield return this.StartCoroutine( this.ConfirmAcceptAll() );
		UnityEngine.Object.Destroy( this.gameObject );
	}

	/// <summary>
	/// Update.
	/// </summary>
	private void Update()
	{
	}

	/// <summary>
	/// 確認ダイアログを表示し承認する
	/// </summary>
	private IEnumerator ConfirmAcceptAll()
	{
		// Any button clears isBusy; isExit is set by Detail and Close, so only Accept goes on to
		// the request.
		bool isBusy = true;
		bool isExit = false;

		ModalDialogS.ResponseParameterS param = new ModalDialogS.ResponseParameterS();
		param.text = "$_FRIEND_CONFIRM_ACCEPTALL";
		param.buttonAText = "$_FRIEND_BTN_ACCEPT";
		param.buttonACallback = () => {
			isBusy = false;
		};
		param.buttonBText = "$_COMMON_DETAIL";
		param.buttonBCallback = () => {
			isBusy = false;
			isExit = true;
			// フレンド画面へ
			SceneLoader.Instance.RequestLoadLevel( HomeMenuController.MenuType.Friend );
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

		// 全承認処理
		E.MessageBulkAcceptFriendsResponse response = null;
		// response stays null unless this callback runs before the PostRequest coroutine finishes;
		// a null response ends the flow quietly.
		ServerConnection.AddRequest( new E.MessageBulkAcceptFriendsRequest(), ( _response ) =>
		{
			response = _response as E.MessageBulkAcceptFriendsResponse;
		});
		yield return this.StartCoroutine(ServerConnection.PostRequest() );

		if( response != null && response.Result == ResultCode.SUCCESS )
		{
			// 全承認が成功したら、リストを生成し、メッセージと共にダイアログを表示（タップで閉じる）
			StringBuilder sb = new StringBuilder();
			sb.AppendLine( StaticMessage.GetMessage( "$_FRIEND_SUCCESS_ACCEPTALL" ) );
			sb.AppendLine();
			// The dialog text is the success message, a blank line, then one accepted name per
			// line.
			foreach( string name in response.Name )
			{
				sb.AppendLine( name );
			}
			
			bool isBusy2 = true;
			
			// 承認が成功したらダイアログ表示
			ModalDialog.ResponseParameter param2 = new ModalDialog.ResponseParameter( sb.ToString(),
																						() => {isBusy2 = false; } );
			ModalDialog.Small.Open( param2 );

			// ダイアログのボタン押下まで待つ
			while( isBusy2 )
			{
				yield return null;
			}
			
			// 初回フレンドとの承認後リワードが存在したら報酬獲得ページに飛ばす
			bool _getBonus = false;
			// FriendFirstFriend reports through its Callback whether a bonus was received, and
			// that result decides the jump to the present box.
			if( response.FirstFriendInfos.Count > 0 )
			{
				isBusy2 = true;
				FriendFirstFriend ffl = GameObjectUtility.CreateWithComponent< FriendFirstFriend >( this.gameObject );
				ffl.firstFriendInfoList = response.FirstFriendInfos;
				ffl.Callback += ( bool _getBonus2 )=>
				{
					_getBonus = _getBonus2;
					isBusy2 = false;
				};
				while( isBusy2 )
				{
					yield return null;
				}
			}
			
			// 処理が完了したらボタンのコールバックを実行する
			if( this.Callback != null )
			{
				this.Callback();
			}
			
			//初回フレンドボーナスをゲットしたならプレゼントボックスに飛ばす
			if ( _getBonus )
			{
				// The news cache is marked expired before the present box opens.
				MessageCacheData.SetExpired( MessageCacheData.Key.News );
				HomeMenuObserver.RequestMenu( HomeMenuController.MenuType.PresentBox );
			}

		}
	}
}
