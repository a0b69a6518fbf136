/*
 * Base class for screens that host a UniWebView component on their own GameObject. InitWebView
 * creates the component on first use and reuses it afterwards; it sets the bottom inset and URL,
 * starts loading, and shows the view only after the panel's transition. DisposeWebView stops,
 * hides and destroys the component. The view's close request is passed to the subclass's OnClose.
 */
using UnityEngine;

/// <summary>
/// WebView汎用クラス
/// </summary>
public abstract class BaseWebView : MonoBehaviour, BackButtonHandler
{
	protected UniWebView webViewObject { get; private set; } // WebView
	
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	public void OnBackButton()
	{
	}
	
	/// <summary>
	/// WebViewを破棄します.
	/// </summary>
	protected void DisposeWebView()
	{
		// Disposing twice does nothing. Clearing the field makes the next InitWebView create a new
		// component.
		if( this.webViewObject != null )
		{
			this.webViewObject.Stop();
			this.webViewObject.Hide();

			GameObject.Destroy( this.webViewObject );
			this.webViewObject = null;
		}
	}
	
	/// <summary>
	/// WebView初期化
	/// </summary>
	protected void InitWebView( string url, float marginBottom, UIPanel panel )
	{
		// WebViewの生成
		if( this.webViewObject == null )
		{
			this.webViewObject = this.gameObject.AddComponent< UniWebView >();
			this.webViewObject.transform.parent = this.gameObject.transform;
		}

		// WebViewの設定
		this.webViewObject.insets = new UniWebViewEdgeInsets( 0, 0, ( int )marginBottom, 0 );
		this.webViewObject.url = url;
		this.webViewObject.SetShowSpinnerWhenLoading( false );
		this.webViewObject.OnWebViewShouldClose += HandleOnClose;
		this.webViewObject.Load();
		// Show waits for the panel transition, so the web view does not appear before the panel
		// that holds its close button.
		panel.AddTempTransitionDelegate(
			( UIPanelBase p, EZTransition transition ) =>
			{
				this.webViewObject.Show();
			} );
	}

	/// <summary>
	/// 閉じられたときのHandler.
	/// </summary>
	private bool HandleOnClose( UniWebView uniWebView )
	{
		this.OnClose();
		// Returns false so UniWebView does not close itself; the subclass's OnClose handles
		// closing.
		return false;
	}

	/// <summary>
	/// WebViewが閉じられた時にCallされます.
	/// </summary>
	public abstract void OnClose();
}
