using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class MissionTests
{
	// Job 15: the area list read as the mission menu reads it (MissionListChecker), a mission and a helper chosen, and
	// MissionUtils.StartMission: the start request goes out with the team and helper, the answer's rounds and the team
	// with the helper in its slot are handed to CurrentMissionData, and MissionMain is loaded.
	[Fact]
	public void StartedMissionTakesTheTeamAndHelperIntoMissionMain()
	{
		var server = JobPlayer.Start();
		try
		{
			var asked = new System.Collections.Concurrent.ConcurrentQueue<string>();
			server.Log = asked.Enqueue;
			UnityPlayer.RegisterScene("MissionMain", () => new GameObject("MissionMain"));
			JobPlayer.SyncPlayer();
			MessageGetAreaListResponse areas = null;
			MessageGetHelpersResponse helpers = null;
			NetworkManager.Controller.AddRequest(new MessageGetHelpersRequest(), response => helpers = (MessageGetHelpersResponse)response);
			GameObjectUtility.CreateWithComponent<MissionListChecker>(new GameObject("MissionMenu")).OnReceiveResponse += response => areas = response;
			Assert.True(UnityPlayer.RunUntil(() => areas != null && helpers != null));

			MessageCacheData.SelectedArea = areas.Areas[0];
			MissionUtils.SetSelectedMission(ParamBank.Key.SelectNormalMission, areas.Areas[0].Missions[0]);
			MessageHelperInfo helper = helpers.Helpers[0];
			MissionUtils.StartMission(0, helper, Tips.TipsType.ToMission);
			Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "MissionMain"));

			Assert.Contains("get_mission_detail", asked);
			CurrentMissionData mission = GameDataUtility.GetCurrentMissionData();
			Assert.IsType<MissionNormalInfo>(mission.MissionInfo);
			Assert.Equal(101, mission.MissionInfo.ID);
			Assert.Equal(3, mission.EnemyList.Count);
			Assert.Equal(1200, mission.EnemyList[2].GetMonster(0).GetHPMax());
			MonsterTeamInfo team = mission.MyMonsterTeam;
			Assert.Equal(new long[] { 1001, 1002, 1003 }, new[] { team.GetMonster(0).Uid, team.GetMonster(1).Uid, team.GetMonster(2).Uid });
			Assert.True(team.GetMonster(0).Leader);
			MonsterInfo helperMonster = team.GetMonster(4);
			Assert.True(helperMonster.Helper && helperMonster.IsFriend);
			Assert.Equal(7, helperMonster.Id);
			Assert.Equal(4, helperMonster.BattlePos);
			Assert.Same(helper, MessageCacheData.Helper);
		}
		finally
		{
			server.Stop();
		}
	}
}
