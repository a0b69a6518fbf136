using UnityEngine;
using Xunit;
using static HomeTests;

// SNS posting.
public class SnsPostTests
{
	// A result to share (as the gacha and news callers open it) shows the post window in the news dialog; posting to
	// Twitter before it is linked asks the server for its sign-in page and opens it in the sign-in dialog's web view.
	[Fact]
	public void PostingToAnUnlinkedTwitterOpensItsSignInPage()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			StaticMessage.Init("ja");
			Residents();
			Launcher.Scenes.ModalDialogScene();
			UnityPlayer.RunFrames(2);

			var dialog = ModalDialog.SNS;
			dialog.Open(new ModalDialogSNS.ResponseParameterSNS("Summoned", "A rare monster").SetOutsideInfo(ConstSns.POST_TYPE_GACHA, 5002, "I summoned it", false, false));
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
			var window = dialog.scrollList.GetComponentInChildren<SNSPostWindow>();
			Tap(window.transform.Find("TwitterButton").GetComponent<UIButton>());

			UniWebView webView = null;
			Assert.True(UnityPlayer.RunUntil(() => (webView = Object.FindObjectOfType<UniWebView>()) != null && webView.shown));
			Assert.Equal("http://localhost/sns_auth", webView.url);
			Assert.NotNull(webView.GetComponent<SNSWebViewDialog>());
			Tap(dialog.buttons[0]);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
		}
		finally
		{
			server.Stop();
		}
	}
}
