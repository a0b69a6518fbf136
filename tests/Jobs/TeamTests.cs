using System.Collections.Concurrent;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TeamTests
{
	// The monster menus' button pool (MonsterMenuCommon) with its prefabs: a monster button with its icon, the friend
	// button and the drag marker.
	internal static MonsterMenuCommon ButtonPool()
	{
		var button = JobPlayer.Prefab("MonsterIconButton").AddComponent<MonsterIconButton>();
		button.button = button.gameObject.AddComponent<UIButton>();
		button.iconObj = JobPlayer.Part<MonsterIcon>("Icon", button);
		JobPlayer.Fill(button.iconObj);
		button.iconObj.monsterObj = JobPlayer.Part<SimpleSprite>("Image", button.iconObj);
		var common = new GameObject("MonsterMenuCommon").AddComponent<MonsterMenuCommon>();
		common.iconButton = button.gameObject;
		common.friendButton = JobPlayer.Prefab("FriendButton");
		common.dragEnterMarker = JobPlayer.Prefab("DragEnterMarker");
		return common;
	}

	// The team laid out in the team menu (the leader moved to 1002) is sent with set_formation when the menu
	// closes, and the formation the server answers with is the one cached in MessageCacheData.MyFormation.
	[Fact]
	public void ClosingTheTeamMenuCachesTheFormationSet()
	{
		var server = JobPlayer.Start();
		try
		{
			var asked = new ConcurrentQueue<string>();
			server.Log = asked.Enqueue;
			ServerExchangeTests.AwakeObserver();   // holds the saved teams
			JobPlayer.SyncPlayer();
			Assert.Equal(1001, MessageCacheData.MyFormation.Leader);
			MonsterTeamUtility.Reset(PlayerDataUtility.My1stTeam);   // as the menu's opening does with no team saved
			MonsterMenuCommon common = ButtonPool();
			var menu = new GameObject("MonsterTeamMenu").AddComponent<MonsterTeamMenu>();
			menu.teamPos = new GameObject[5];
			for (int i = 0; i < 5; i++)
				menu.teamPos[i] = JobPlayer.Part<Transform>("Team" + i, menu).gameObject;
			UnityPlayer.RunFrames(1);

			var box = PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList;
			long[] team = { 1002, 1001, 1003 };
			for (int i = 0; i < team.Length; i++)
			{
				GameObject go = common.FreeButton;
				go.transform.parent = menu.teamPos[i].transform;
				MonsterInfo monster = box[team[i]];
				monster.SetLeaderFlags(i == 0);
				go.GetComponent<MonsterIconButton>().SetupImages(monster);
			}
			HomeMenuController.Result? closed = null;
			menu.RequestMenuClose(new HomeMenuController.ResponseParameter { Callback = (result, next) => closed = result });
			Assert.True(UnityPlayer.RunUntil(() => closed != null));

			Assert.Equal(HomeMenuController.Result.Ok, closed);
			Assert.Contains("set_formation", asked);
			Assert.Equal(1002, MessageCacheData.MyFormation.Leader);
			Assert.Equal(new List<long> { 1002, 1001, 1003, 0, 0 }, MessageCacheData.MyFormation.Formations);
		}
		finally
		{
			server.Stop();
		}
	}
}
