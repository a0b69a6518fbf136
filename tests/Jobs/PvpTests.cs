using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class PvpTests
{
	// PvP mode: the opponents come from the server stand-in through PlayerPvpInfo (kept until flushed), the
	// one chosen is selected as the PvP area's mission, and the mission started with a helper is a PvP mission
	// (MissionPvpInfo, the kind MissionMain gives the PvP controller).
	[Fact]
	public void OpponentFromThePvpListIsFoughtAsAPvpMission()
	{
		var server = JobPlayer.Start();
		try
		{
			var asked = new System.Collections.Concurrent.ConcurrentQueue<string>();
			server.Log = asked.Enqueue;
			UnityPlayer.RegisterScene("MissionMain", () => new GameObject("MissionMain"));
			JobPlayer.SyncPlayer();
			MessageGetHelpersResponse helpers = null;
			List<MessagePvpMissionInfo> opponents = null;
			NetworkManager.Controller.AddRequest(new MessageGetHelpersRequest(), response => helpers = (MessageGetHelpersResponse)response);
			PlayerPvpInfo.FlushMissions();
			PlayerPvpInfo.WithPvpMissions(list => opponents = list);
			// while the opponents are fetched, the team already had (reset, as the PvP tutorial does) is given and
			// saved unchanged at once
			Assert.True(PlayerPvpInfo.IsBusy);
			PlayerPvpInfo.ResetTeam();
			MessagePvpTeamInfo team = null;
			bool saved = false;
			PlayerPvpInfo.WithPvpTeamInfo(info => team = info);
			PlayerPvpInfo.SavePvpTeamInfo(team, success => saved = success);
			Assert.True(saved);
			Assert.True(UnityPlayer.RunUntil(() => opponents != null && helpers != null));
			Assert.Equal("Rival", opponents[0].MissionInfo.Name);
			List<MessagePvpMissionInfo> cached = null;
			PlayerPvpInfo.WithPvpMissions(list => cached = list);
			Assert.Same(opponents, cached);
			Assert.Single(asked, "get_pvp_missions");

			PlayerPvpInfo.SetSelectedPvpMission(opponents[0]);
			Assert.True(MissionUtils.IsPvpMissionSelected());
			MissionUtils.StartMission(0, helpers.Helpers[0], Tips.TipsType.ToMission);
			Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "MissionMain"));

			MissionInfo mission = GameDataUtility.GetCurrentMissionData().MissionInfo;
			Assert.IsType<MissionPvpInfo>(mission);
			Assert.True(mission.IsPvpEvent);
			Assert.Equal(9001, mission.ID);
		}
		finally
		{
			server.Stop();
		}
	}
}
