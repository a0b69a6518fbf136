using System.Collections.Concurrent;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;
using static JobPlayer;

public class RaidTests
{
	static UIButton3D Button(string name, Component parent, MonoBehaviour target, string method)
	{
		var button = Part<UIButton3D>(name, parent);
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	// The raid menu (MissionRaidMenu, inactive while its parts are set) with its list and the list item prefab: a raid's
	// names, time, combo and coins, its attack buttons, symbols and bars.
	static MissionRaidMenu RaidMenu()
	{
		var item = JobPlayer.Prefab("RaidListItem").AddComponent<UIListItemContainer>();
		var raid = Part<MissionRaidListItem>("Raid", item);
		raid.bgImage = AtlasSprite("Bg", raid);
		raid.banner = AtlasSprite("Banner", raid);
		raid.hpBar = AtlasSprite("HpBar", raid);
		raid.attackButtons = new[] { Button("Attack", raid, raid, "OnAttackButton") };
		raid.receiveButton = Button("Receive", raid, raid, "OnGetButton");
		raid.symbol = new GameObject[4];
		for (int i = 0; i < 4; i++) raid.symbol[i] = Part<Transform>("Symbol" + i, raid).gameObject;
		JobPlayer.Fill(raid);

		var root = new GameObject("MissionRaidMenu");
		root.SetActive(false);
		var menu = root.AddComponent<MissionRaidMenu>();
		menu.RaidListItemPrefab = item.gameObject;
		menu.scrollList = Part<UIScrollList>("ScrollList", menu);
		menu.panel = Part<UIPanel>("Panel", menu);
		menu.panelMission = Part<UIPanel>("PanelMission", menu);
		menu.receiveButton = Button("ReceiveAll", menu, menu, "OnButton");
		menu.receiveButtonImage = AtlasSprite("ReceiveAllImage", menu);
		menu.pageButtons = new UIButton3D[0];
		JobPlayer.Fill(menu);
		root.SetActive(true);
		return menu;
	}

	// A helper in the friend select menu's list (FriendListItem) with its texts and select button.
	static FriendListItem Helper()
	{
		var root = new GameObject("FriendListItem");
		root.SetActive(false);
		FriendListItem item = HelperItem(root);
		root.SetActive(true);
		return item;
	}

	// The helper item's parts on an object that does not wake yet (an inactive one, or a prefab).
	internal static FriendListItem HelperItem(GameObject root)
	{
		var item = root.AddComponent<FriendListItem>();
		item.selectButton = Part<UIButton3D>("Select", item);
		item.banner = AtlasSprite("Banner", item);
		JobPlayer.Fill(item);
		return item;
	}

	// The team select menu, whose start button runs what the friend's item gave it.
	internal static void TeamSelectMenu()
	{
		var root = new GameObject("MissionTeamSelectMenu");
		root.SetActive(false);
		var menu = root.AddComponent<MissionTeamSelectMenu>();
		menu.monsterIconButtonPrefab = JobPlayer.Prefab("MonsterIconButton");
		menu.buttonNode = new GameObject[5];
		for (int i = 0; i < 5; i++) menu.buttonNode[i] = Part<Transform>("Node" + i, menu).gameObject;
		menu.specialEffectScrollList = Part<UIScrollList>("SpecialEffects", menu);
		menu.specialEffectScrollBar = JobPlayer.Prefab("SpecialEffectScrollBar");
		root.SetActive(true);
	}

	// Raid: the raid menu shows the raid of the server stand-in's list; its attack button, a helper chosen in
	// the friend select menu and the team select menu's start ask for the raid's detail and start it in MissionMain,
	// whose raid controller brings the raid boss's round to play.
	[Fact]
	public void RaidFromTheListIsStartedAndItsRoundIsPlayed()
	{
		var server = JobPlayer.Start();
		try
		{
			var asked = new ConcurrentQueue<string>();
			server.Log = asked.Enqueue;
			Battle.Scenes();
			JobPlayer.SyncPlayer();
			MessageGetHelpersResponse helpers = null;
			NetworkManager.Controller.AddRequest(new MessageGetHelpersRequest(), response => helpers = (MessageGetHelpersResponse)response);
			MissionRaidMenu menu = RaidMenu();
			UnityPlayer.RunFrames(1);
			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count > 0 && helpers != null));

			var raid = ((Component)menu.scrollList.GetItem(0)).GetComponentInChildren<MissionRaidListItem>();
			Assert.Equal(1, menu.scrollList.Count);
			Assert.True(raid.newObj.activeSelf);
			Assert.True(raid.attackButtons[0].gameObject.activeSelf);
			HomeTests.Tap(raid.attackButtons[0]);
			Assert.Equal(1, MessageCacheData.SelectedRaidBoss.BossId);

			TeamSelectMenu();
			FriendListItem helper = Helper();
			UnityPlayer.RunFrames(1);
			helper.Setup(helpers.Helpers[0]);
			HomeTests.Tap(helper.selectButton);
			Assert.True(UnityPlayer.RunUntil(() => MissionTeamSelectMenu.Instance.AcceptCallback != null));
			MissionTeamSelectMenu.Instance.AcceptCallback(0);
			Battle.Play();

			Assert.Contains("get_raid_detail", asked);
			Assert.IsType<MissionControllerRaid>(MissionGlobal.Controller);
			MissionRaidInfo info = Assert.IsType<MissionRaidInfo>(MissionGlobal.Mission.MissionInfo);
			Assert.Equal(1, info.ID);
			EnemyMonsterInfo boss = MissionGlobal.Mission.CurrentEnemies.GetMonster(0);
			Assert.Equal(5002, boss.Id);
			Assert.Equal(5000, boss.GetHPMax());
		}
		finally
		{
			server.Stop();
		}
	}
}
