using System.Collections.Concurrent;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Xunit;
using static JobPlayer;

public class PartyMissionTests
{
	// The party mission menu (inactive while its parts are set) as its scene holds it: its panels and lists, the
	// prefabs it copies (bonus list items with their item icon, room and member items, helper items, map tiles with
	// their buttons, the map header, the hurry-up arrows) and the floor cut-in; the GUI's background and the
	// shortcut bar it finds by name.
	static PartyMissionMenu Menu()
	{
		new GameObject("BG").transform.parent = new GameObject("GUI").transform;
		new GameObject("ShortcutBarExtraMenu").AddComponent<UIPanel>();
		var bonus = JobPlayer.Prefab("BonusListItem").AddComponent<PartyMissionBonus>();
		bonus.gameObject.AddComponent<UIListItemContainer>();
		bonus.itemIcon = JobPlayer.Prefab("ItemIcon").AddComponent<ItemIcon>();
		bonus.itemIcon.icon = JobPlayer.Sprite("Icon", bonus.itemIcon);
		JobPlayer.Fill(bonus);
		var helper = JobPlayer.Prefab("FriendListItem");
		helper.AddComponent<UIListItemContainer>();
		RaidTests.HelperItem(helper);
		var tile = JobPlayer.Prefab("MapTile").AddComponent<PartyMissionMapTile>();
		tile.button = HomeTests.Button("Button", tile.transform, tile, "OnButton");
		tile.clearButton = HomeTests.Button("ClearButton", tile.transform, tile, "OnClearButton");
		JobPlayer.Fill(tile);
		var hurryUp = JobPlayer.Prefab("HurryUp").AddComponent<PartyMissionHurryUp>();
		JobPlayer.Fill(hurryUp);
		var header = JobPlayer.Prefab("Header").AddComponent<PartyMissionMapHeader>();
		JobPlayer.Fill(header);

		var root = new GameObject("PartyMissionMenu");
		root.SetActive(false);
		var menu = root.AddComponent<PartyMissionMenu>();
		menu.panel = Part<UIPanel>("Panel", menu);
		menu.mainPanel = Part<UIPanel>("MainPanel", menu);
		menu.roomPanel = Part<UIPanel>("RoomPanel", menu);
		menu.memberPanel = Part<UIPanel>("MemberPanel", menu);
		menu.mapPanel = Part<UIPanel>("MapPanel", menu);
		menu.helperPanel = Part<UIPanel>("HelperPanel", menu);
		menu.bonusList = Part<UIScrollList>("BonusList", menu.mainPanel);
		menu.roomList = Part<UIScrollList>("RoomList", menu.roomPanel);
		menu.helperList = Part<UIScrollList>("HelperList", menu.helperPanel);
		menu.GoButton = Part<UIButton>("GoButton", menu.memberPanel);
		menu.missionNameText = new[] { Part<SpriteText>("MissionName", menu.mainPanel) };
		menu.floorPointText = new[] { Part<SpriteText>("FloorPoint", menu.mainPanel) };
		menu.partyMissionDetailPrefab = JobPlayer.Prefab("PartyMissionDetail");
		menu.partyMissionDetailPrefab.AddComponent<UIListItemContainer>();
		menu.bonusListItemPrefab = bonus.gameObject;
		menu.friendListItemPrefab = helper;
		menu.mapTilePrefab = tile.gameObject;
		menu.hurryUpPrefab = hurryUp;
		menu.headerPrefab = header;
		menu.partyMissionBG = Part<SimpleSprite>("PartyMissionBG", menu.mapPanel);
		menu.backBG = Part<SimpleSprite>("BackBG", menu.mapPanel);
		menu.floorLetter = Part<SpriteText>("FloorLetter", menu.mapPanel).gameObject;
		JobPlayer.Sprite("Basement", menu.floorLetter.transform);
		JobPlayer.Fill(menu);
		root.SetActive(true);
		return menu;
	}

	// Party mission: the party mission menu opens on the server stand-in's event; a room joined (as a room of
	// the room list does: the list itself is asked with the device's location, which this machine does not give) is
	// started, so the floor's map comes in with its tiles; a tile, a helper chosen in the menu's helper list and the
	// team select menu's start ask for the tile's detail and start it in MissionMain, whose first round is in play.
	[Fact]
	public void PartyMissionFromAMapTileIsStartedAndItsRoundIsPlayed()
	{
		var server = JobPlayer.Start();
		try
		{
			var asked = new ConcurrentQueue<string>();
			server.Log = asked.Enqueue;
			Battle.Scenes();
			JobPlayer.SyncPlayer();
			new GameObject("MonsterDetailDialog").AddComponent<MonsterDetailDialog>();
			PartyMissionMenu menu = Menu();
			UnityPlayer.RunFrames(1);
			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => MessageCacheData.PartyMissionEvent != null && menu.bonusList.Count > 0));

			menu.ChangeRoomToMember(1);
			Assert.True(UnityPlayer.RunUntil(() => MessageCacheData.IsPlayPartyMission && !PartyMissionMapTile.inputBlock));
			var tiles = menu.mapPanel.transform.Find("MapPanelParent").GetComponentsInChildren<PartyMissionMapTile>();
			Assert.Equal(1, MessageCacheData.PartyMissionCurrentFloor);
			Assert.False(menu.mapPanel.GetComponentInChildren<PartyMissionMapHeader>().isTimeOver);
			Assert.Equal("3", tiles[2].number.Text);
			HomeTests.Tap(tiles[0].button);
			Assert.True(UnityPlayer.RunUntil(() => menu.helperList.Count > 0));

			RaidTests.TeamSelectMenu();
			UnityPlayer.RunFrames(1);
			var helper = ((Component)menu.helperList.GetItem(0)).GetComponent<FriendListItem>();
			HomeTests.Tap(helper.selectButton);
			Assert.True(UnityPlayer.RunUntil(() => MissionTeamSelectMenu.Instance.AcceptCallback != null));
			MissionTeamSelectMenu.Instance.AcceptCallback(0);
			Battle.Play();

			Assert.Contains("get_party_mission_detail", asked);
			Assert.IsType<MissionControllerNormal>(MissionGlobal.Controller);
			Assert.IsType<MissionPartyInfo>(MissionGlobal.Mission.MissionInfo);
			Assert.Equal(1, MessageCacheData.TileInfo.No);
			EnemyMonsterInfo enemy = MissionGlobal.Mission.CurrentEnemies.GetMonster(0);
			Assert.Equal(2001, enemy.Id);
			Assert.Equal(800, enemy.GetHPMax());
		}
		finally
		{
			server.Stop();
		}
	}
}
