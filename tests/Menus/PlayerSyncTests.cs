using UnityEngine;
using Xunit;

public class PlayerSyncTests
{
	// One batch of status requests to the server stand-in fills the player's parameters: rank, stamina, guts and coins.
	[Fact]
	public void AllStatusFillsThePlayerFromTheServer()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			PlayerData data = new GameObject("PlayerDataStrap").AddComponent<PlayerData>();

			bool? success = null;
			PlayerUpdater.AddParameterAndResources(ok => success = ok);
			NetworkManager.Controller.PostRequest();
			Assert.True(UnityPlayer.RunUntil(() => success != null));

			Assert.True(success.Value);
			PlayerParameter param = data.PlayerParameter;
			Assert.Equal(8, param.Rank);
			Assert.Equal(20, param.Stamina);
			Assert.Equal(3, param.GutsMax);
			Assert.Equal(5, param.RainbowCoin);
			Assert.Equal(12000, param.GoldCoin);
			Assert.Equal(300, param.FriendshipCoin);
			Assert.Equal(0, param.PurpleCoin);
		}
		finally
		{
			server.Stop();
		}
	}
}
