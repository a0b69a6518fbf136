/*
 * Runs the data migration menu. On opening, it asks the server whether a migration password is
 * already registered. If one is, it shows the ID and password view; otherwise the player can
 * either enter another account's ID and password, or create a password for this account. Panels
 * are swapped with BringIn and Dismiss, and the three top buttons are disabled while a panel is
 * up. A successful restore writes the entered identifier and a fresh UUID into the user profile,
 * saves it, logs in again and reboots the server connection.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using UnityEngine;
using SRPG;
using Dorbetor.PELRILIO.DragonFever.Protocol;

/// <summary>
/// データ引継ぎメニュー.
/// </summary>
public class DataMigrationMenu : EtcMenu.Base
{
	/// <summary>戻るボタン.</summary>
	public UIButton backButton;
	/// <summary>か引継ぎするボタン.</summary>
	public UIButton fromOtherButton;
	/// <summary>へ引継ぎするボタン.</summary>
	public UIButton toOtherButton;
	/// <summary>IDとパスワード入力パネル.</summary>
	public UIPanel panelInputPassword;
	/// <summary>パスワード生成パネル.</summary>
	public UIPanel panelMakePassword;
	/// <summary>ＩＤ・パスワード表示パネル.</summary>
	public UIPanel panelViewPassword;
	/// <summary>ダミー.</summary>
	public UITextField inputPasswordField;
	/// <summary>作成パスワード保持用.</summary>
	public SpriteText makePassword;
	/// <summary>表示ＩＤ保持用.</summary>
	public SpriteText viewUserID;
	/// <summary>表示パスワード保持用.</summary>
	public SpriteText viewPassword;
	/// <summary>入力ＩＤ領域.</summary>
	public UITextField[] inputIDArea;
	/// <summary>入力ＩＤ保持用.</summary>
	public SpriteText[] inputUserID;
	/// <summary>入力パスワード保持用.</summary>
	public SpriteText inputPassword;
	/// <summary>スクロールリスト</summary>
	public UIScrollList scrollList;
	/// <summary>スクロールバー:編集用</summary>
	public ScrollBar scrollBar;
	/// <summary>スクロールバー：実体</summary>
	ScrollBar scrollBarClone;
	/// <summary>引継ぎパスワード登録済みフラグ</summary>
	bool registFlag;
	/// <summary>処理中フラグ</summary>
	bool isBusy;
	/// <summary>パネル遷移フラグ：スクロールバーの更新に使用</summary>
	bool befTransition;
	/// <summary>ログインシーケンスクラス</summary>
	class LoginSequence
	{
		/// <summary>
		/// The NetworkLogin handler in WaitForLogin writes both flags, and that coroutine polls
		/// them each frame; IsLogined keeps the success value passed to the handler.
		/// </summary>
		public bool IsLogined { get; set; }
		public bool IsWaiting { get; set; }
	}

	/// <summary>引継ぎデータリクエスト</summary>
	MessageRestoreSwitchRequest restoreRequest;
	/// <summary>引継ぎパスワード登録レスポンス</summary>
	MessageSetSwitchResponse setMessageResponse;

	/// <summary>
	/// Switches every ID field to a numeric keyboard and puts a runtime copy of the scroll bar
	/// under the view panel's child named Parts; UpdateStep only ever works on that copy.
	/// </summary>
	public override void CallbackAfterStart()
	{
		// サインキーを変更
		foreach (var idArea in inputIDArea)
		{
			idArea.type = TouchScreenKeyboardType.NumberPad;
		}
		// スクロールバーのオブジェクトを追加
		scrollBarClone = (ScrollBar)UnityEngine.Object.Instantiate(scrollBar);
		var parts = panelViewPassword.transform.FindChild("Parts");
		scrollBarClone.transform.parent = parts.transform;
	}

	/// <summary>
	/// Because &amp;&amp; binds tighter than ||, the list is repositioned and the cloned bar set up
	/// again on every frame the view panel is transitioning, plus the one frame right after it
	/// stops, which befTransition detects by holding the previous frame's state.
	/// </summary>
	public override void UpdateStep()
	{
		// パネルが遷移しなくなったらスクロールバーの位置を更新する
		if (panelViewPassword.IsTransitioning || befTransition && !panelViewPassword.IsTransitioning)
		{
			if (scrollBarClone != null)
			{
				scrollList.RepositionItems();
				scrollBarClone.Setup(this.scrollList);
			}
		}
		// 前フレームの状態を保持する
		befTransition = panelViewPassword.IsTransitioning;
	}

	public override void RequestMenuOpen()
	{
		// 引継ぎパスワードの有無を取得し、ボタンの状態とパネルを表示する
		MessageGetSwitchStatusRequest req = new MessageGetSwitchStatusRequest();
		// The menu opens only from this callback, and only on a SUCCESS result; a null or failed
		// response opens nothing. When a password is registered, the buttons are disabled and
		// openViewPanel runs before HidePanelAll zeroes the three panel scales.
		NetworkManager.Controller.AddRequest(req, _response =>
		{
			MessageGetSwitchStatusResponse response = _response as MessageGetSwitchStatusResponse;
			if (response != null
			    && response.Result == ResultCode.SUCCESS)
			{
				// 登録済みフラグを更新
				registFlag = response.Status == (int)SwitchStatus.Enum.Password ? true : false;
				// 引継ぎパスワードが登録済みならボタンを無効化して、パスワード表示パネルをいきなり表示する
				if (registFlag)
				{
					SetButtonActive(false);
					openViewPanel();
				}
				// 各パネルを閉じる
				HidePanelAll();
				isBusy = false;
				base.OpenMenu(HomeMenuController.MenuType.DataMigration);

			}
		});
		NetworkManager.Controller.PostRequest();
	}

	public override void RequestMenuClose(HomeMenuController.ResponseParameter param)
	{
		// Closing sends no request, so the caller's callback is answered with Ok and the requested
		// next menu straight away.
		param.Callback(HomeMenuController.Result.Ok, param.NextMenu);
	}

	#region ButtonClickCallback

	/// <summary>
	/// か引継ぎするボタンをクリックした場合のコールバック
	/// </summary>
	void OnMigrationFromOther()
	{
		// カーソル移動音
		SeHandler.Instance.Play(14);
		// ID / パスワード入力パネル表示
		panelInputPassword.BringIn();
		// The top buttons stay disabled until the input panel's Cancel button turns them back on.
		SetButtonActive(false);
	}

	/// <summary>
	/// へ引継ぎするボタンをクリックした場合のコールバック
	/// </summary>
	void OnMigrationToOther()
	{
		// カーソル移動音
		SeHandler.Instance.Play(14);
		// パスワード生成パネル表示
		panelMakePassword.BringIn();
		// Turned back on by OnMakeCancelButton when nothing is registered, or by a failed
		// registration in registPassword.
		SetButtonActive(false);
	}

	/// <summary>
	/// ID/パスワード入力パネル内OKボタンをクリックした場合のコールバック
	/// </summary>
	void OnInputOkButton()
	{
		// 処理中なら何もせず抜ける
		if (isBusy)
		{
			return;
		}
		// 処理中フラグをonにする
		isBusy = true;

		ModalDialog.ResponseParameter reqest;
		// The checks run in this order because CheckEqualIdentifier calls long.Parse on the joined
		// ID, which needs non-empty, digit-only groups. Each failure dialog clears isBusy from its
		// yes button, while valid input opens a confirmation built with sendMigrationData and a
		// callback that clears isBusy.
		if (!CheckInputIDAndPassword())
		{
			reqest = new ModalDialog.ResponseParameter("$_MIGRATION_INPUTPASS_NULL");
			reqest.yesButtonCallback = () =>
			{
				isBusy = false;
			};
		}
		else if (!CheckInputID())
		{
			reqest = new ModalDialog.ResponseParameter("$_FRIEND_SEARCH_ID_INVALID");
			reqest.yesButtonCallback = () =>
			{
				isBusy = false;
			};
		}
		else if (!CheckEqualIdentifier())
		{
			reqest = new ModalDialog.ResponseParameter("$_SWITCH_EQUAL_IDENTIFIER");
			reqest.yesButtonCallback = () =>
			{
				isBusy = false;
			};
		}
		else
		{
			reqest = new ModalDialog.ResponseParameter("$_MIGRATION_INPUTPASS_NOTICE", sendMigrationData, () =>
			{
				isBusy = false;
			});
		}
		ModalDialog.Small.Open(reqest);
	}

	/// <summary>
	/// ID/パスワード入力パネル内Cancelボタンをクリックした場合のコールバック
	/// </summary>
	void OnInputCancelButton()
	{
		// パネルを閉じる
		panelInputPassword.Dismiss();
		SetButtonActive(true);
	}

	/// <summary>
	/// パスワード生成パネル内OKボタンをクリックした場合のコールバック
	/// </summary>
	void OnMakeOkButton()
	{
		// Only a password that passes CheckMakePassword gets a confirmation wired to
		// registPassword; any other gets a notice with no callback.
		ModalDialog.ResponseParameter reqest;
		// パスワードチェック
		if (CheckMakePassword(makePassword.Text))
		{
			reqest = new ModalDialog.ResponseParameter("$_MIGRATION_INPUT_NOTICE", registPassword);
		}
		else
		{
			reqest = new ModalDialog.ResponseParameter("$_MIGRATION_MAKEPASS_NOTICE");
		}
		ModalDialog.Small.Open(reqest);
	}

	/// <summary>
	/// パスワード生成パネル内Cancelボタンをクリックした場合のコールバック
	/// </summary>
	void OnMakeCancelButton()
	{
		// パネルを閉じる
		panelMakePassword.Dismiss();
		// With a password already registered, the view panel comes back after the half-second
		// delay instead of the top buttons being re-enabled.
		if (registFlag)
		{
			// StartCoroutine with a string finds the method by name, so renaming
			// openPanelViewPassword without changing this string, or the one in registPassword,
			// stops the coroutine from starting.
			StartCoroutine("openPanelViewPassword");
		}
		else
		{
			SetButtonActive(true);
		}
	}

	/// <summary>
	/// 引継ぎパスワード登録
	/// </summary>
	void registPassword()
	{
		// The make panel is dismissed before sending; success shows the view panel after the
		// delay, while a null or failed response only re-enables the top buttons.
		panelMakePassword.Dismiss();
		MessageSetSwitchRequest req = new MessageSetSwitchRequest();
		req.Passwd = makePassword.Text;
		NetworkManager.Controller.AddRequest(req, _response =>
		{
			MessageSetSwitchResponse response = _response as MessageSetSwitchResponse;
			if (response != null
			    && response.Result == ResultCode.SUCCESS)
			{
				StartCoroutine("openPanelViewPassword");
			}
			else
			{
				SetButtonActive(true);
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// パネルとパネルを遷移
	/// </summary>
	IEnumerator openPanelViewPassword()
	{
		yield return new WaitForSeconds(0.5f);
		// ＩＤ・パスワード表示パネルを開く
		openViewPanel();
	}
	#endregion

	#region ChangePanel

	/// <summary>
	/// すべてのパネルを閉じる
	/// </summary>
	void HidePanelAll()
	{
		// Zero scale hides each panel at once, without the Dismiss transition.
		panelInputPassword.transform.localScale = Vector3.zero;
		panelMakePassword.transform.localScale = Vector3.zero;
		panelViewPassword.transform.localScale = Vector3.zero;
	}

	/// <summary>
	/// ＩＤ・パスワード表示パネルを開く.
	/// </summary>
	void openViewPanel()
	{
		// 登録済みとする
		registFlag = true;
		// ユーザーIDを12桁分取得し、4桁ごとに分割する
		string userIdTmp = Observer.UserProfile.userIdentifier.ToString("000000000000");
		int count = 0;
		int listCount = 0;
		string[] userIdList = { string.Empty, string.Empty, string.Empty };
		foreach (var number in userIdTmp)
		{
			userIdList[listCount] += number;
			++count;
			if (count == 4)
			{
				++listCount;
				count = 0;
			}
			// 「-」で間隔を開ける
			viewUserID.Text = userIdList[0] + " - " + userIdList[1] + " - " + userIdList[2];
		}

		// The view panel shows a fixed message text where the password would go, not the password
		// itself.
		viewPassword.Text = StaticMessage.GetMessage("$_MIGRATION_PASSWORD_MESSAGE");
		panelViewPassword.BringIn();
	}

	/// <summary>
	/// 引継ぎパスワードを再発行するボタンをクリックした場合のイベント
	/// </summary>
	void OnPasswordReregistButton()
	{
		// Both password fields are cleared so the make panel opens empty.
		inputPasswordField.Text = String.Empty;
		makePassword.Text = String.Empty;
		StartCoroutine("passwordReregist");
	}

	/// <summary>
	/// 引継ぎパスワード再発行
	/// </summary>
	IEnumerator passwordReregist()
	{
		panelViewPassword.Dismiss();
		yield return new WaitForSeconds(0.5f);
		panelMakePassword.BringIn();
	}
	#endregion

	#region WebAPI
	/// <summary>
	/// データ引継ぎリクエスト送信
	/// </summary>
	void sendMigrationData()
	{
		// Joins the three input groups into one digit string; appending String.Empty adds nothing,
		// so "1234", "5678" and "9012" become 123456789012.
		string insertUserID = inputUserID[0].Text + String.Empty + inputUserID[1].Text + String.Empty + inputUserID[2].Text;
		// Kept in a field so the response callback can copy the sent identifier and the newly
		// generated Uuid into the profile.
		restoreRequest = new MessageRestoreSwitchRequest();
		restoreRequest.UserIdentifier = long.Parse(insertUserID);
		restoreRequest.Uuid = Guid.NewGuid().ToString();
		restoreRequest.Passwd = inputPassword.Text;

		NetworkManager.Controller.AddRequest(restoreRequest, _response =>
		{
			MessageRestoreSwitchResponse response = _response as MessageRestoreSwitchResponse;
			if (response != null)
			{
				if (response.Result == ResultCode.SUCCESS)
				{
				// 成功時は入力エリアを無効に
				foreach (var idArea in inputIDArea)
				{
					// Zeroing each box collider stops the ID fields from taking touches after a
					// successful restore.
					BoxCollider collider = idArea.GetComponent<BoxCollider>();
					collider.size = Vector3.zero;
				}
				// 取得したユーザーIDとUUIDをセットする
				UserProfile userProfile = Observer.UserProfile;
				userProfile.userIdentifier = restoreRequest.UserIdentifier;
				userProfile.uuid = restoreRequest.Uuid;
				userProfile.Save();
				// データ引き継ぎ成功モーダルを表示
				ModalDialog.ResponseParameter request = new ModalDialog.ResponseParameter("$_MIGRATION_INPUTPASS_SUCCESS", ReLogin);
				ModalDialog.Small.Open(request);
			}
				else
				{
					// A failed result or a null response only clears isBusy, leaving the input
					// panel open for another try.
					isBusy = false;
				}
			}
			else
			{
				isBusy = false;
			}
		});
		NetworkManager.Controller.PostRequest();
	}

	/// <summary>
	/// 再ログイン処理
	/// </summary>
	void ReLogin()
	{
		StartCoroutine(WaitForLogin());
	}

	/// <summary>
	/// ログイン待機開始
	/// </summary>
	IEnumerator WaitForLogin()
	{
		LoginSequence seq = new LoginSequence() { IsWaiting = true };
		// NetworkLoginComponentを生成
		NetworkLogin networkLogin = new GameObject(typeof(NetworkLogin).Name) { transform = { parent = gameObject.transform } }.AddComponent<NetworkLogin>();
		networkLogin.OnReceiveResponse += (bool success) =>
		{
			seq.IsWaiting = false;
			seq.IsLogined = success;
		};
		// ログイン完了を待機する
		do
		{
			yield return null;
		} while (seq.IsWaiting);

		// isBusy is cleared whatever the outcome; the reboot happens only after a successful
		// login.
		isBusy = false;
		if (seq.IsLogined)
		{
			// 再起動処理
			ServerConnection.Reboot();
		}
	}
	#endregion

	#region CheckInput

	/// <summary>
	/// パスワードチェック
	/// </summary>
	/// <returns><c>true</c>, if make password was checked, <c>false</c> otherwise.</returns>
	/// <param name="pass">Pass.</param>
	bool CheckMakePassword(string pass)
	{
		// 文字数は６文字以上、３２文字以下
		if (pass.Length < 6 || pass.Length > 32)
		{
			return false;
		}

		// 半角英数字とハイフン、アンダースコアのみ
		Regex regexAlpneumeric = new Regex("[-_a-zA-Z0-9]+");
		// Match returns the first run of allowed characters, so the comparison is zero only when
		// that run is the whole string: "ab-1" passes, while "ab!1" yields "ab" and fails.
		if (regexAlpneumeric.Match(pass).ToString().CompareTo(pass) != 0)
		{
			return false;
		}

		// アルファベットと数字を含む
		Regex regexNumber = new Regex("[0-9]");
		// An empty first match means the password holds no digit.
		if (regexNumber.Match(pass).ToString() == String.Empty)
		{
			return false;
		}

		// Counts characters that are non-letters or equal to the first letter found, stopping at
		// any other letter; if every character was counted the check fails, so two different
		// letters are needed. "aaa111" counts 6 and fails; "abc123" stops at b with count 1 and
		// passes.
		Regex regexAlfabet = new Regex("[a-zA-Z]");
		string alfabetOne = regexAlfabet.Match(pass).ToString();
		int count = 0;
		foreach (var str in pass)
		{
			if (alfabetOne.CompareTo(str.ToString()) == 0 || regexAlfabet.Match(str.ToString()).ToString() == String.Empty)
			{
				++count;
				continue;
			}
			break;
		}
		if (count == pass.Length)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// 入力IDチェック
	/// </summary>
	/// <returns><c>true</c>, if input identifier was checked, <c>false</c> otherwise.</returns>
	bool CheckInputIDAndPassword()
	{
		// 未入力があるか判定
		foreach (var userID in inputUserID)
		{
			// An empty ID group or an empty password fails the check.
			if (userID.Text == String.Empty)
			{
				return false;
			}
		}
		if (inputPassword.Text == String.Empty)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// 入力IDチェック
	/// </summary>
	bool CheckInputID()
	{
		// Any character other than an ASCII digit in a group is returned by Match and fails the
		// check.
		Regex regex = new Regex("[^0-9]");
		foreach (var userID in inputUserID)
		{
			if (regex.Match(userID.Text).ToString() != String.Empty)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// 入力IDが自分の引継ぎコードでないか
	/// </summary>
	/// <returns><c>true</c>, if equal identifier was checked, <c>false</c> otherwise.</returns>
	bool CheckEqualIdentifier()
	{
		string insertUserID = inputUserID[0].Text + String.Empty + inputUserID[1].Text + String.Empty + inputUserID[2].Text;
		// An ID equal to the player's own identifier is rejected.
		long longInputID = long.Parse(insertUserID);
		if (longInputID == Observer.UserProfile.userIdentifier)
		{
			return false;
		}

		return true;
	}
	#endregion

	/// <summary>
	/// ボタンのアクティブフラグを更新する
	/// </summary>
	/// <param name="active">If set to <c>true</c> active.</param>
	void SetButtonActive(bool active)
	{
		backButton.controlIsEnabled = active;
		fromOtherButton.controlIsEnabled = active;
		toOtherButton.controlIsEnabled = active;
	}
}
