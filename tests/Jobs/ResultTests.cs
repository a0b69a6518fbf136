using System.Collections.Concurrent;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class ResultTests
{
	// The MissionResult scene's menu: its texts, buttons and panels (no jewels won), and the experience bar.
	static MissionResultMenu ResultMenu()
	{
		var root = new GameObject("MissionResultMenu");
		root.SetActive(false);
		var menu = root.AddComponent<MissionResultMenu>();
		menu.ExpBar = JobPlayer.Part<ResultExp>("ResultExp", menu);
		JobPlayer.Fill(menu.ExpBar);
		menu.GetJewel = new GameObject[0];
		JobPlayer.Fill(menu);
		root.SetActive(true);
		return menu;
	}

	// A cleared mission's result screen sends the finish with what the battle won and shows the answer of
	// the server stand-in: the coins got (a new record), the clear time, and the experience bar moved from the
	// player's experience before the mission (30 into rank 8) to the one the server holds after it (130 of 287).
	[Fact]
	public void ClearedMissionShowsTheRewardsOfTheFinish()
	{
		var server = JobPlayer.Start();
		try
		{
			var asked = new ConcurrentQueue<string>();
			server.Log = asked.Enqueue;
			JobPlayer.SyncPlayer();
			PlayerDataUtility.PlayerParameter.Setup(new MessageGetPlayerStatusResponse(0, 8, 1000, 50, "Player", false, 0, 5, 30));
			// the battle's outcome, as the mission leaves it in CurrentMissionData for the result scene
			CurrentMissionData mission = GameDataUtility.GetCurrentMissionData();
			mission.SetupBeforeMission(new MissionNormalInfo(new MessageMissionInfo { MissionId = 101, Name = "Mission 1-1" }, new MessageGetMissionDetailResponse()), new MonsterTeamInfo());
			mission.Result.MissionAccomplished = true;
			mission.Result.GoldCoin = 1150;   // the server adds the clear bonus (100)
			mission.Result.ElapsedTime = 83.5f;
			MessageCacheData.Helper = null;
			MissionResultMenu menu = ResultMenu();
			Assert.True(UnityPlayer.RunUntil(() => menu.ExpBar.expBar.Value > 0f));
			Assert.Equal("30/287", menu.ExpBar.expText.Text);
			Assert.True(UnityPlayer.RunUntil(() => menu.ConfirmButton.activeSelf));

			Assert.Contains("set_mission_finish", asked);
			Assert.Equal("Mission 1-1", menu.MissionNameText1.Text);
			Assert.Equal("1250", menu.CoinText.Text);
			Assert.True(menu.NewRecordCoin.activeSelf);
			Assert.Equal("01:23.500", menu.TimeText.Text);
			Assert.Equal("130/287", menu.ExpBar.expText.Text);
		}
		finally
		{
			server.Stop();
		}
	}
}
