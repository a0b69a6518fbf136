using System.Net;
using System.Net.Sockets;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class ServerExchangeTests
{
	// The first scene's NetworkManager with its ConnectionUtility, pointed at the server stand-in by the game's settings.
	internal static GameServer StartServer()
	{
		TestPlayer.Start();
		var server = new GameServer();
		server.Start(0);
		Network(server.Port);
		return server;
	}

	static void Network(int port)
	{
		GameContext.Instance.UseProxy = true;
		GameContext.Instance.ProxyHost = "127.0.0.1";
		GameContext.Instance.proxyPort = port;
		var network = new GameObject("NetworkManager");
		network.AddComponent<NetworkManager>().connectionUtility = network.AddComponent<ConnectionUtility>();
	}

	// The first scene's Observer on the residents' root (its Start, which asks for the title scene, is left out:
	// the test stays in the scene it builds), with the language and the tables it loads.
	internal static Observer AwakeObserver()
	{
		var observer = GameObject.Find("Observer").AddComponent<Observer>();
		observer.enabled = false;
		return observer;
	}

	// One batch through ServerConnection (framing, xor, deflate, session headers), each answer to its callback.
	[Fact]
	public void BatchReachesEachCallbackWithItsResponse()
	{
		var server = StartServer();
		try
		{
			MessageServiceResponse service = null;
			MessageGetFriendListResponse friends = null;
			NetworkManager.Controller.AddRequest(new MessageServiceRequest("uuid", 0, GameContext.Instance.Version, 2), response => service = (MessageServiceResponse)response);
			NetworkManager.Controller.AddRequest(new MessageGetFriendListRequest(), response => friends = (MessageGetFriendListResponse)response);
			NetworkManager.Controller.PostRequest();
			Assert.True(UnityPlayer.RunUntil(() => friends != null));

			Assert.Equal("http://127.0.0.1:" + server.Port + "/", service.Front);
			Assert.Equal(ResultCode.SUCCESS, friends.Result);
			Assert.Equal(2, friends.Friends.Count);
			Assert.Equal("Friend B", friends.Friends[1].Name);
			Assert.Equal(5014, friends.Friends[1].Monster.MonsterId);
			Assert.False(ServerConnection.IsBusy);
		}
		finally
		{
			server.Stop();
		}
	}

	// Error path: the send fails (the proxy is a closed port on 127.0.0.1), so the error dialog opens with
	// -1011's text. In the tutorial it offers Retry and Close: Retry sends again (and fails again, the dialog comes
	// back); Close gives the waiting callback the result -1000 and ends the exchange.
	[Fact]
	public void FailedSendOpensTheErrorDialogAndCloseGivesTheCallbackAnError()
	{
		TestPlayer.Start();
		HomeTests.Residents();
		var dialog = HomeTests.SmallDialog();
		ModalDialogHolder.Instance.Error = dialog;
		AwakeObserver();
		Observer.TutorialStatus.TutorialPlaying = true;
		var closed = new TcpListener(IPAddress.Loopback, 0);
		closed.Start();
		Network(((IPEndPoint)closed.LocalEndpoint).Port);
		closed.Stop();
		var text = dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>();
		UnityPlayer.RunFrames(2);

		var results = new System.Collections.Generic.List<int>();
		NetworkManager.Controller.AddRequest(new MessageGetFriendListRequest(), response => results.Add(response.Result));
		NetworkManager.Controller.PostRequest();
		for (int attempt = 0; attempt < 2; attempt++)
		{
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
			Assert.Equal(StaticMessage.GetMessage("$_SYSTEM_ERROR_CONNECTION"), text.Text);
			Assert.True(ServerConnection.IsRetrying);
			Assert.Equal(StaticMessage.GetMessage("$_RETRY"), dialog.yesButtonText.Text);
			HomeTests.Tap(dialog.buttons[attempt == 0 ? 1 : 2]);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
		}
		Assert.True(UnityPlayer.RunUntil(() => results.Count > 0));
		Assert.Equal(new[] { -1000 }, results);
		Assert.False(ServerConnection.IsRetrying);
		Assert.False(ServerConnection.IsBusy);
	}
}
