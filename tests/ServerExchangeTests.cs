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
		GameContext.Instance.UseProxy = true;
		GameContext.Instance.ProxyHost = "127.0.0.1";
		GameContext.Instance.proxyPort = server.Port;
		var network = new GameObject("NetworkManager");
		network.AddComponent<NetworkManager>().connectionUtility = network.AddComponent<ConnectionUtility>();
		return server;
	}

	// Job 3: one batch through ServerConnection (framing, xor, deflate, session headers), each answer to its callback.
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
}
