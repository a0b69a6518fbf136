// Stand-in for the UniWebView in-game browser: UniWebView, UniWebViewMessage, UniWebViewEdgeInsets. Plain: no page
// is fetched or drawn; the url, insets and shown state are kept. With no page running, no message and no close
// request ever comes from it: the game's own buttons close it.
using UnityEngine;

public struct UniWebViewEdgeInsets
{
	public int top;
	public int left;
	public int bottom;
	public int right;

	public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
	{
		this.top = top;
		this.left = left;
		this.bottom = bottom;
		this.right = right;
	}
}

public struct UniWebViewMessage
{
	public string path;
}

public class UniWebView : MonoBehaviour
{
	public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

	public delegate bool WebViewShouldCloseDelegate(UniWebView webView);

	public event ReceivedMessageDelegate OnReceivedMessage;

	public event WebViewShouldCloseDelegate OnWebViewShouldClose;

	public string url;

	public UniWebViewEdgeInsets insets;

	public bool showSpinnerWhenLoading = true;

	public bool shown;

	public void SetShowSpinnerWhenLoading(bool show)
	{
		showSpinnerWhenLoading = show;
	}

	public void Load()
	{
	}

	public void Stop()
	{
	}

	public void Show()
	{
		shown = true;
	}

	public void Hide()
	{
		shown = false;
	}
}
