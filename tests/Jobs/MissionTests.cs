using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;
using static JobPlayer;

public class MissionTests
{
	// The stage banner and the boss image and background every mission list item shows.
	static void Boss(BaseMissionListItem item)
	{
		item.stageBanner = AtlasSprite("StageBanner", item);
		item.bossBackground = Part<MeshRenderer>("BossBackground", item).gameObject.AddComponent<SimpleSprite>();
		item.bossImage = Part<MeshRenderer>("BossImage", item).gameObject.AddComponent<SimpleSprite>();
	}

	// The MissionSelectMenu scene's menu under Home's GUI: its panel and list, and the list item prefab (the mission's
	// texts, gem and monster stamps, boss image and background, the start button); with the image caches it reads.
	static MissionSelectMenu SelectMenu(Transform gui)
	{
		HomeTests.Add<AssetCacheManager>("AssetCacheManager");
		HomeTests.Add<TextureManager>("TextureManager");
		var prefab = ListItem<MissionListItem>("MissionListItem", item => {
			item.jewelImage = new SimpleAtlasSprite[4];
			for (int i = 0; i < 4; i++) item.jewelImage[i] = AtlasSprite("Jewel" + i, item);
			item.monsterImage = Parts<SimpleSprite>("MonsterImage", item, 5);
			item.monsterSkillName = Parts<SpriteText>("MonsterSkillName", item, 5);
			item.monsterText = Parts<SpriteText>("MonsterText", item, 5);
			Boss(item);
			item.buttonCollider = new[] { HomeTests.Button("StartButton", item.transform, item, "OnStartButton").collider as BoxCollider };
		});

		var root = new GameObject("MissionSelectMenu");
		root.SetActive(false);
		root.transform.parent = gui;
		var menu = root.AddComponent<MissionSelectMenu>();
		menu.panel = JobPlayer.Part<UIPanel>("Panel", menu);
		menu.scrollList = JobPlayer.Part<UIScrollList>("ScrollList", menu.panel);
		menu.scrollBar = HomeTests.ScrollBar(menu.transform);
		menu.banner = AtlasSprite("Banner", menu.panel);
		menu.listItemPrefab = prefab.gameObject;
		JobPlayer.Fill(menu);
		root.SetActive(true);
		return menu;
	}

	// The mission menu as its scene holds it (inactive while its parts are set): its panels and lists, the tab buttons
	// (the party tab wired to OnPartyButton), the item pool and the prefabs it pools (area, emergency and PvP items).
	static MissionMenu Menu()
	{
		GameObject BossItem<T>(string name) where T : BaseMissionListItem
		{
			return ListItem<T>(name, item => {
				Boss(item);
				item.imageButton = Part<UIButton3D>("ImageButton", item);
			}).gameObject;
		}
		GameObject emergency = JobPlayer.Prefab("EmergencyListItem");
		JobPlayer.Part<MissionEmergencyListItem>("Panel", emergency.transform);

		var root = new GameObject("MissionMenu");
		root.SetActive(false);
		var menu = root.AddComponent<MissionMenu>();
		menu.panel = JobPlayer.Part<UIPanel>("Panel", menu);
		menu.normalPanel = JobPlayer.Part<UIPanel>("NormalPanel", menu);
		menu.specialPanel = JobPlayer.Part<UIPanel>("SpecialPanel", menu);
		menu.partyPanel = JobPlayer.Part<UIPanel>("PartyPanel", menu);
		menu.pvpPanel = JobPlayer.Part<UIPanel>("PvpPanel", menu);
		menu.normalAreaList = JobPlayer.Part<UIScrollList>("NormalAreaList", menu.normalPanel);
		menu.specialAreaList = JobPlayer.Part<UIScrollList>("SpecialAreaList", menu.specialPanel);
		menu.partyMissionList = JobPlayer.Part<UIScrollList>("PartyMissionList", menu.partyPanel);
		menu.pvpMissionList = JobPlayer.Part<UIScrollList>("PvpMissionList", menu.pvpPanel);
		menu.buttonMission = Parts<UIStateToggleBtn3D>("MissionButton", menu.panel, 4);
		menu.buttonMission[2].scriptWithMethodToInvoke = menu;
		menu.buttonMission[2].methodToInvoke = "OnPartyButton";
		menu.buttonMissionImage = new SimpleAtlasSprite[4];
		for (int i = 0; i < 4; i++) menu.buttonMissionImage[i] = AtlasSprite("MissionButtonImage" + i, menu.panel);
		menu.scrollBar = HomeTests.ScrollBar(menu.transform);
		menu.buttonNext = JobPlayer.Part<UIButton3D>("NextButton", menu.panel);
		menu.buttonPrev = JobPlayer.Part<UIButton3D>("PrevButton", menu.panel);
		menu.listItemPoolList = JobPlayer.Part<Transform>("ListItemPool", menu).gameObject;
		menu.areaListItem = BossItem<AreaListItem>("AreaListItem");
		menu.emergencyAreaPrefab = emergency;
		menu.pvpMissionListItemPrefab = BossItem<PvpMissionListItem>("PvpMissionListItem");
		JobPlayer.Fill(menu);
		root.SetActive(true);
		return menu;
	}

	// The mission select of a normal area, as the mission menu opens it: the missions' boss images are loaded
	// through TextureManager from their package and shown, with the scroll bar set up for the list. Starting a
	// mission that costs more stamina than the player has (its event cost, which a normal area does not ask, being
	// less) offers a stamina potion instead.
	[Fact]
	public void MissionSelectShowsTheBossesAndAsksForTheStaminaAMissionCosts()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			FirstScene.Boot(server);
			MessageCacheData.Clear();
			JobPlayer.SyncPlayer();
			// the package index AssetBundlePackageFileLoader reads from p000 (the stand-in's bundles list no assets)
			AssetLoaderAssetBundle.packageFile = AssetBundleUtility.ReadAssetPackages("m4,monster_l_00,0,0\nm7,monster_l_00,0,0\n");
			MissionSelectMenu menu = SelectMenu(new GameObject("GUI").transform);
			var controller = HomeTests.Add<HomeMenuController>("HomeMenuController");
			UnityPlayer.RunFrames(2);
			controller.AttachInputDelegate(HomeMenuController.MenuType.MissionSelect, "MissionSelectMenu", "MissionSelectMenu/Panel", true);
			MessageGetAreaListResponse areas = null;
			GameObjectUtility.CreateWithComponent<MissionListChecker>(new GameObject("MissionMenu")).OnReceiveResponse += response => areas = response;
			Assert.True(UnityPlayer.RunUntil(() => areas != null));

			MessageAreaInfo area = areas.Areas[0];
			area.Missions[1].EventStamina = 1;   // its stamina is 2
			PlayerDataUtility.PlayerParameter.Stamina = 1;
			menu.StartCoroutine(menu.Setup(area, DateTimeUtility.LocalTimeAtEnd(area.EventLimit)));
			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.MissionSelect);
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count == 2));
			var item = menu.scrollList.GetItem(1).gameObject.GetComponentInChildren<MissionListItem>();
			UIButton start = item.transform.Find("StartButton").GetComponent<UIButton>();
			Assert.True(UnityPlayer.RunUntil(() => start.collider.enabled));
			Texture2D boss = TextureManager.Instance.GetTexture(DataTableUtility.GetMonsterData(7).image);
			Assert.NotNull(boss);
			Assert.Same(boss, item.bossImage.renderer.material.mainTexture);
			Assert.Equal("2", item.needStamina.Text);
			// the scroll bar is set up for the shown list, though the area has no event: both missions fit, so it hides
			Assert.Equal(Vector3.zero, menu.panel.transform.Find("ScrollBar(Clone)").localScale);

			HomeTests.Tap(start);
			var dialog = GameObject.Find("ModalDialog/ModalDialogS").GetComponent<ModalDialogS>();
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen));
			Assert.Equal(StaticMessage.GetMessage("$_MISSION_NONE_STAMINA"), dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>().Text);
			FirstScene.Answer(2);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
		}
		finally
		{
			AssetLoaderAssetBundle.packageFile = null;
			server.Stop();
		}
	}

	// The area list read as the mission menu reads it (MissionListChecker), a mission and a helper chosen, and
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

	// The mission menu opened on an area list whose flags say a party mission is on: the party tab tapped, the
	// party panel's three entries (local, friends, world) are set up and the menu is no longer busy.
	[Fact]
	public void PartyTabShowsThePartyMissionEntries()
	{
		var server = JobPlayer.Start();
		try
		{
			MessageCacheData.Clear();
			JobPlayer.SyncPlayer();
			MessageCacheData.IsPlayPartyMission = false;   // left on by a party mission played before
			HomeTests.Add<AssetCacheManager>("AssetCacheManager");
			HomeTests.Add<TextureManager>("TextureManager");
			MissionMenu menu = Menu();
			MessageGetAreaListResponse areas = null;
			GameObjectUtility.CreateWithComponent<MissionListChecker>(new GameObject("Checker")).OnReceiveResponse += response => areas = response;
			Assert.True(UnityPlayer.RunUntil(() => areas != null));
			areas.Flags |= 1 << ConstMission.BIT_PARTY_OPEN;
			MessageCacheData.Add(MessageCacheData.Key.Mission, areas, 2.0);   // the list the menu read when it last opened
			menu.RequestMenuOpen();
			UnityPlayer.RunFrames(1);

			HomeTests.Tap(menu.buttonMission[2]);
			Assert.True(UnityPlayer.RunUntil(() => !MissionMenu.IsBusy && menu.partyMissionList.Count == 3));
			var local = ((Component)menu.partyMissionList.GetItem(0)).GetComponentInChildren<AreaListItem>();
			Assert.Equal(StaticMessage.GetMessage("$_PARTYMISSION_BANNER_LOCAL"), local.areaTitle.Text);
		}
		finally
		{
			server.Stop();
		}
	}
}
