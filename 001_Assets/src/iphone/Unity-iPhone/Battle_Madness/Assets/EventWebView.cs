/*
 * Full-screen event page with a footer close button. Open places the footer at the bottom of the
 * CameraFader view and sets the web view's bottom inset to fit it. It brings in the panel and
 * makes UIManager process input outside the viewport, saving the previous setting first. A close
 * request plays the button animation and blocks input briefly, then Close runs after the
 * animation. Close restores the viewport setting, disposes the view and dismisses the panel, and
 * after the transition parks the object and runs the callback once.
 */
using UnityEngine;
using System;
using System.Collections;
		
/// <summary>
/// イベントWebView.
/// </summary>
public class EventWebView : BaseWebView
{
	public UIPanel panel; // 閉じるボタンが配置されたパネル
	public SimSprite footer;	// 閉じるボタンが配置されたフッター
	public string playAnim = "ButtonClick"; // 戻るボタンアニメーション
	public float inputBlockSecond = 0.5f; // 戻るボタンアニメーション中の入力ブロック時間
	public float animWaitSecond = 1; // 戻るボタンアニメーション後の復帰待ち時間
	public Animation buttonAnimation; // 戻るボタンアニメーション
	/// <summary>
	/// Set while a close is in progress and until animWaitSecond has passed, so repeated close
	/// requests are ignored.
	/// </summary>
	private bool isBusy = false; // ボタン処理中フラグ
	private Camera cameraFader; // CameraFaderビューポート取得用
	private UIManager uiManager; // UIManagerビューポート取得用
	private UIManager.OUTSIDE_VIEWPORT outsideViewport; // Manager中退避用
	private Action callback; // 閉じられたときのコールバック
	
	/// <summary>
	/// Start.
	/// </summary>
	private void Start()
	{
		this.cameraFader = GameObject.Find( "CameraFader" ).GetComponent< Camera >();
		this.uiManager = UnityEngine.Object.FindObjectOfType( typeof( UIManager ) ) as UIManager;
	}
	
	/// <summary>
	/// Open the specified url.
	/// </summary>
	/// <param name="url">URL.</param>
	public void Open( string url )
	{
		Open( url, null );
	}

	/// <summary>
	/// Open the specified url and callback.
	/// </summary>
	/// <param name="url">URL.</param>
	/// <param name="callback">Callback.</param>
	public void Open( string url, Action callback )
	{
		// Open does nothing unless both lookups made in Start succeeded.
		if( this.cameraFader == null || this.uiManager == null )
		{
			return;
		}

		this.callback = callback;
		// Minus orthographicSize is the bottom edge of the camera's view in world units.
		float bottom = -this.cameraFader.orthographicSize;
		this.footer.transform.localPosition = new Vector3( 0, bottom, this.footer.transform.localPosition.z );
		// The inset equals half the footer height in pixels. For example, with size 5,
		// footer.height 2 and a 1136 px screen: 10 / 1 = 10, and 1136 / 10 = 113.6, which
		// InitWebView truncates to 113.
		float height = this.cameraFader.orthographicSize * 2 / ( footer.height / 2 );
		InitWebView( url, Screen.height / height, this.panel );
		this.gameObject.transform.position = CameraUtility.GetMainCameraPosXY( 0 );
		this.panel.BringIn();
		// The old setting is saved before being overridden so that Close can restore it.
		this.outsideViewport = this.uiManager.inputOutsideViewport;
		this.uiManager.inputOutsideViewport = UIManager.OUTSIDE_VIEWPORT.Process_All;
	}
	
	/// <summary>
	/// 画面タップ処理
	/// </summary>
	private void PlayAnimationOnClose()
	{
		if( this.buttonAnimation == null || this.isBusy )
		{
			return;	
		}
		
		this.buttonAnimation.Play( this.playAnim );
		SeHandler.Instance.Play( SeID.Decide );
		
		// ボタン入力を切る
		if( this.inputBlockSecond > 0 )
		{
			// Input is locked only when inputBlockSecond is positive.
			InputBlocker.Instance.TimerLock( this.inputBlockSecond );
		}
		
		// ボタンのアニメーション完了後WebViewを閉じる処理を呼び出す
		this.StartCoroutine( "PlayAnimationInvoke" );
	}
	
	private IEnumerator PlayAnimationInvoke()
	{
		// Set before the first yield, so it is already true when PlayAnimationOnClose returns.
		this.isBusy = true;
		// The loop always yields at least one frame before checking isPlaying on the animation
		// just started.
		do
		{
			yield return null;
		}
		while( this.buttonAnimation.isPlaying );
		
		// このWebViewを破棄する
		this.Close();
		
		// アニメーションが完了してから指定時間待機
		if( this.animWaitSecond > 0 )
		{
		    yield return new WaitForSeconds( this.animWaitSecond );
		}
		this.isBusy = false;
	}

	/// <summary>
	/// WebViewが閉じられた時にCallされます.
	/// </summary>
	public override void OnClose()
	{
		this.PlayAnimationOnClose();
	}

	/// <summary>
	/// Close.
	/// </summary>
	private void Close()
	{
		// The viewport setting is restored first, then the web view is torn down and the panel
		// dismissed.
		this.uiManager.inputOutsideViewport = this.outsideViewport;
		this.DisposeWebView();
		this.panel.Dismiss();
		this.panel.AddTempTransitionDelegate(
			( UIPanelBase p, EZTransition transition ) =>
			{
				this.gameObject.transform.localPosition = MenuVector.standbyPos;
				if( this.callback != null )
				{
					// The callback is cleared after running, so it fires once per Open.
					this.callback();
					this.callback = null;
				}
			} );
	}
}
