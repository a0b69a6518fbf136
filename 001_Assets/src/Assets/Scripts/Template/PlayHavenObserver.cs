using UnityEngine;
using System;
using PlayHaven;

/// <summary>
/// PlayHaven用のオブザーバクラス
/// PlayHavenはActionゲームでの課金を前提にしているので、バイナリ特有変換が必要です
/// </summary>
public class PlayHavenObserver : MonoBehaviour
{
	/// <summary>
	/// 結果
	/// </summary>
	public enum Result
	{
		/// <summary>正常終了(購入完了)</summary>
		Accepted = 0,
		
		/// <summary>購入されずにディスミスされた</summary>
		Dismissed = 1,
		
		/// <summary>Android側でOnDismissContentだけ呼ばれてくる、なんもされずに終わったのを区別するために追加</summary>
		None,
		
		/// <summary>リクエスト処理に来ているのにエラーで終わった(ネットワーク接続エラー等)</summary>
		Error,
	}

	// 外部プロパティ ---------------------------------------------------


	/// <summary>
	/// シーンを超えてPlayHaven処理中の場合true。これでUI系をロックしちゃいます
	/// PlayHaven内はロックされるのでいいのですが、遷移前後でロックが解除されてしまい、
	/// 遷移後のシーンで触り始めるので処理中は止めます
	/// </summary>
	public static bool IsBusy { get; private set; }
	
	/// <summary>
	/// 初期化時に設定される本クラスのインスタンス
	/// </summary>
	public static PlayHavenObserver Instance { get; private set; }

	// 非公開プロパティメソッド ------------------------------------------

	/// <summary>
	/// PlayHavenManagerの参照保持用
	/// </summary>
	private PlayHavenManager playHaven;

	/// <summary>
	/// HandlePurchasePresentedで購入商品情報を記録に使用します
	/// </summary>
	private Purchase purchase;

	/// <summary>
	/// Requestに渡されるコールバック
	/// </summary>
	private Action<Result> Callback;
	
	/// <summary>
	/// リモートプッシュで保留したマーケティングID
	/// </summary>
	private int deferredRemoteNotificationHash = 0;

	// イベントメソッド群 ------------------------------------------------

	private void Awake()
	{
		// The four handlers are attached before Instance is set, so Instance refers to an observer
		// that is already listening.
		this.playHaven = PlayHavenManager.Instance;

		//内部課金関連処理	
		this.playHaven.OnPurchasePresented += this.HandlePurchasePresented;
		//プレイヘブン関連のイベント
		this.playHaven.OnDismissContent += this.HandleDismissContent;
		this.playHaven.OnErrorContentRequest += this.HandleErrorContentRequest;
		this.playHaven.OnWillDisplayContent += this.HandleWillDisplayContent;

		// 本Actionクラスの参照
		// PlayHavenManagerは一貫して参照しないようにする
		Instance = this;		
	}

	/// <summary>
	/// Callbackを結果付きで呼ぶ。呼んだ後にCallbackを破棄しているので、現在Callbackを呼ぶのはこのメソッドだけ
	/// </summary>
	/// <param name="result">Result.</param>
	private void DoCallback(Result result)
	{
		// IsBusy is cleared even when no callback is waiting, so every final result releases the
		// UI lock.
		PlayHavenObserver.IsBusy = false;
		if (this.Callback != null) {
			// The callback is detached before it runs. A callback that starts a new ContentRequest
			// keeps its new callback, and a result is delivered at most once per stored callback.
			Action<Result> call = this.Callback;
			this.Callback = null;
			call(result);
		}
	}
	
	/// <summary>
	/// UnityPluginHandlerに追加したコールバック OnDismissContentの呼ばれ方がPalyHavenActionスクリプトを見る限り異なるので、Androidのときは直に書く
	/// </summary>
	/// <param name="requestId">Request identifier.</param>
	/// <param name="dismissType">Dismiss type.</param>
	private void HandleDismissContent(int requestId, DismissType dismissType)
	{
		// Only CLOSE reports None. Every other listed close reason reports Dismissed.
		switch(dismissType) {
			case DismissType.CLOSE:
				DoCallback(Result.None);
				break;
					
			case DismissType.ACTION:
			case DismissType.GAP:
			case DismissType.FAIL:
			case DismissType.BACK_BUTTON:
			case DismissType.UNKNOWN:
			case DismissType.HTML_ACTION:
			case DismissType.APPLICATION_TRIGGER:
				DoCallback(Result.Dismissed);
				break;
			
			case DismissType.ERROR:
				DoCallback(Result.Error);
				break;
			
			// NO_CONTENT leaves the callback and IsBusy as they are, so the request stays open
			// until another handler reports.
			case DismissType.NO_CONTENT:
				//何もしない　この後にErrorが来ることを期待してる？以降はErrorコールバックで最終的な結果は受け取れる
				break;
			
			default:
				//DismissType.InvalidDismissエラーが渡される前提。
				Debug.LogError("Unhandled case for android dismiss type: " + dismissType);
				DoCallback(Result.Error);
				break;
		}
	}
	
	/// <summary>
	/// Callback　エラー発生!!だから判別してる
	/// </summary>
	/// <param name="requestId">Request identifier.</param>
	/// <param name="error">Error.</param>
	private void HandleErrorContentRequest(int requestId, Error error)
	{
		DoCallback(Result.Error);
	}

	/// <summary>
	/// Callback 内部課金を持つゲームに必要、プレイヘブンで売りたいアイテムが一時的に決まるので、OK, Cancelの時にRequestId等で参照する
	/// </summary>
	/// <param name="requestId">Request identifier.</param>
	/// <param name="purchase">Purchase.</param>
	private void HandlePurchasePresented(int requestId, Purchase purchase)
	{
		// Kept for CompleteVGP. The caller's result comes from the BuyProduct success, error or
		// cancel handler, not from this event.
		this.purchase = purchase; //これは、ProductPurchaseTrackingRequestで使う
		
		NativeObserver.Instance.BuyProduct(purchase.productIdentifier, OnBuySuccess, OnBuyError, OnBuyCancel);
	}
	
	/// <summary>
	/// Callback 表示開始時
	/// </summary>
	/// <param name="requestId">Request identifier.</param>
	private void HandleWillDisplayContent(int requestId)
	{
		// Once content is on screen the UI lock is released, so IsBusy only covers the time before
		// display.
		if (PlayHavenObserver.IsBusy) {
			//シーンを超えて遷移中の場合、PlayHaven処理中であってもシーンチェンジでリセットされます
			//つまり、トランジション中の処理を正しく保持出来ないので、その対応です。
			PlayHavenObserver.IsBusy = false;
		}
	}
	
	/// <summary>
	/// 仮想課金完了
	/// </summary>
	/// <param name="productID">Product I.</param>
	/// <param name="status">Status.</param>
	/// <param name="receiptData">Receipt data.</param>
	internal void CompleteVGP(string productID, AnalyticsManager.Status status, string receiptData)
	{
		// Without a presented purchase, a new record is built with quantity 1 and the given
		// product id.
		Purchase pObj = this.purchase;
		if (pObj == null) {
			pObj = new Purchase();
			pObj.quantity = 1;
			pObj.productIdentifier = productID;
		}
		
		// Any status other than SUCCESS or CANCEL is reported as ERROR.
		PurchaseResolution resolution;
		if (status == AnalyticsManager.Status.SUCCESS) {
			resolution = PurchaseResolution.COMPLETE;
		} else if (status == AnalyticsManager.Status.CANCEL) {
			resolution = PurchaseResolution.CANCEL;
		} else {
			resolution = PurchaseResolution.ERROR;
		}
		
		//byteに変換する
		byte[] resData = null;
		if (receiptData != null) {
			// Copies the UTF-16 code units as raw bytes, two per char, in the platform's byte
			// order, so "ab" becomes 4 bytes. A null receipt is passed on as null.
			resData = new byte[receiptData.Length*2];
			System.Buffer.BlockCopy(receiptData.ToCharArray(), 0, resData, 0, resData.Length);
		}
		
		this.playHaven.ProductPurchaseTrackingRequest(pObj, resolution, resData);
		// Cleared so a later completion without a presented purchase does not reuse this record.
		this.purchase = null;
	}

	// メソッド ---------------------------------------------------------
	
	/// <summary>
	/// PlayHaven実行(透過呼び出し)
	/// ユーザーの課金状態を知りたいなら呼ばないでください
	/// </summary>
	/// <param name="placement">リクエストしたい場所</param>
	public void ContentRequest(string placement)
	{
		this.ContentRequest(placement, null);
	}

	/// <summary>
	/// PlayHaven実行
	/// </summary>
	/// <param name="placement">PlayHavenに表示したい場所(placement)[NotNull]</param>
	/// <param name="_callback">いるなら飛んで行く</param>
	public void ContentRequest(string placement, Action<Result> _callback)
	{
		// The new callback replaces any callback still pending, and the replaced one is never
		// called.
		this.Callback = _callback;
		this.playHaven.CancelAllPendingRequests();
		this.playHaven.ContentRequest(placement);
	}
	
	/// <summary>
	/// 他のゲーム表示を開始します
	/// </summary>
	public void MoreGamesRequest()
	{
		// Set before the request and cleared by DoCallback or HandleWillDisplayContent. No
		// callback is passed, so no result reaches a caller.
		PlayHavenObserver.IsBusy = true;
		this.ContentRequest(PlayHavenManager.Instance.badgeMoreGamesPlacement);
	}

	// プライベートメソッド群 -----------------------------------------	

	/// <summary>
	/// HandlePurchasePresentedでEditorのBuyProductが飛ばなかった場合、呼ばれます
	/// クールタイム中も相変わらずBadgeは見えているため、キャンセル時にメッセージを発する必要があるため。
	/// </summary>
	private void OnBuyCancel()
	{
		DoCallback(Result.Dismissed);
	}
	
	/// <summary>
	/// HandlePurchasePresentedでEditorのBuyProductでAPI Errorの場合、呼ばれます
	/// </summary>
	private void OnBuyError()
	{
		DoCallback(Result.Error);
	}
	
	/// <summary>
	/// HandlePurchasePresentedでEditorのBuyProductが成功した場合、呼ばれます
	/// </summary>
	private void OnBuySuccess(int coins)
	{
		DoCallback(Result.Accepted);
	}
}
