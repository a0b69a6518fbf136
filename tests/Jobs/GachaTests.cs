using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class GachaTests
{
	// The summoning demo of the GachaEvent scene, as far as it goes before the player opens the box.
	internal static GachaEvent Demo()
	{
		var root = new GameObject("GachaEvent");
		root.SetActive(false);
		JobPlayer.Fill(root.AddComponent<GachaEvent>());
		root.SetActive(true);
		new GameObject("MonsterDetailDialog").AddComponent<MonsterDetailDialog>();
		return root.GetComponent<GachaEvent>();
	}

	// The miracle gacha menu with its panel prefab (texts, the pickup monster panels, the roll button) and the demo.
	static GachaMiracleMenu MiracleMenu()
	{
		var menu = new GameObject("GachaMiracleMenu").AddComponent<GachaMiracleMenu>();
		menu.scrollList = JobPlayer.Part<UIScrollList>("ScrollList", menu);
		menu.gachaEvent = Demo();
		GameObject item = JobPlayer.Prefab("GachaPanelMiracle");
		item.AddComponent<UIListItemContainer>();
		var panel = JobPlayer.Part<GachaPanelMiracle>("Panel", item.transform);
		panel.monsterPanelPrefab = MonsterPanel();
		JobPlayer.Fill(panel);
		var roll = JobPlayer.Part<UIButton>("LargeButton", panel);
		roll.gameObject.AddComponent<BoxCollider>();
		roll.scriptWithMethodToInvoke = panel;
		roll.methodToInvoke = "OnClick";
		menu.gachaPanelPrefab = item;
		GameObject list = JobPlayer.Prefab("GachaMiracleMonsterList");
		list.AddComponent<UIListItemContainer>();
		menu.monsterListPrefab = list;
		return menu;
	}

	// The pickup monster panel a gacha panel shows its featured monsters on.
	static GameObject MonsterPanel()
	{
		GameObject monsterPanel = JobPlayer.Prefab("MonsterPanel");
		monsterPanel.AddComponent<TutorialMonsterImage>();
		monsterPanel.AddComponent<Animation>();
		return monsterPanel;
	}

	// The normal gacha menu with its panel prefabs (magical, the rainbow-coin gachas with their pickup monster panels,
	// the friendship gacha), the rare info and guide items, and the first scene's image caches it reads.
	static GachaMenu Menu()
	{
		HomeTests.Add<AssetCacheManager>("AssetCacheManager");
		HomeTests.Add<GuideImageManager>("GuideImageManager");
		var root = new GameObject("GachaMenu");
		root.SetActive(false);
		var menu = root.AddComponent<GachaMenu>();
		menu.panel = JobPlayer.Part<UIPanel>("Panel", menu);
		menu.scrollList = JobPlayer.Part<UIScrollList>("ScrollList", menu.panel);
		menu.scrollBar = HomeTests.ScrollBar(menu.transform);
		menu.gachaPanelMagicalPrefab = JobPlayer.ListItem<GachaPanelMagical>("GachaPanelMagical");
		menu.gachaPanelPrefab = JobPlayer.ListItem<GachaPanel>("GachaPanel", panel => panel.monsterPanelPrefab = MonsterPanel());
		menu.gachaPanelNormalPrefab = JobPlayer.ListItem<GachaPanelNormal>("GachaPanelNormal");
		menu.gachaInformationPrefab = JobPlayer.ListItem<Transform>("GachaInformation");
		menu.rareInfoPrefab = JobPlayer.ListItem<GachaRareInfo>("GachaRareInfo");
		menu.guideImagePrefab = JobPlayer.ListItem<Transform>("GuideImage").gameObject;
		root.SetActive(true);
		return menu;
	}

	// The gacha menu opens with the server's lists (the magical gacha, the premium and friendship gachas), and
	// opens again from the cache when only the gacha list is cached (as GachaPanelMenu caches it), without the magical one.
	[Fact]
	public void MenuOpensFromTheCachedGachaListWithoutTheMagicalList()
	{
		var server = JobPlayer.Start();
		try
		{
			MessageCacheData.Clear();
			JobPlayer.SyncPlayer();
			GachaMenu menu = Menu();
			UnityPlayer.RunFrames(2);

			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count == 3 && !GachaMenu.IsLoading));

			// the cache cleared, then the gacha list cached alone
			MessageCacheData.Clear();
			MessageCacheData.Add(MessageCacheData.Key.Gacha, menu.response);
			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => !GachaMenu.IsLoading));
			Assert.Equal(2, menu.scrollList.Count);
			Assert.Equal(2, menu.scrollList.GetComponentInChildren<GachaPanel>().Gacha.GachaId);
			Assert.Equal("300", menu.scrollList.GetComponentInChildren<GachaPanelNormal>().ownCoinSingleText.Text);
		}
		finally
		{
			MessageCacheData.Clear();
			server.Stop();
		}
	}

	// A gacha roll response read into the menu's data: the miracle gacha opened from the server
	// stand-in's list, its roll button and confirmation; the roll's answer starts the demo and each monster rolled is
	// counted off the gacha's stock, except one of unlimited stock (-1).
	[Fact]
	public void MiracleRollCountsTheRolledMonstersOffTheStock()
	{
		var server = JobPlayer.Start();
		try
		{
			JobPlayer.SyncPlayer();
			ModalDialogS dialog = HomeTests.SmallDialog();
			GachaMiracleMenu menu = MiracleMenu();
			UnityPlayer.RunFrames(2);

			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count == 2));
			var panel = menu.scrollList.GetComponentInChildren<GachaPanelMiracle>();
			Assert.Equal(new List<int> { 2, -1 }, panel.Gacha.MonsterCounts);

			HomeTests.Tap(panel.transform.Find("LargeButton").GetComponent<UIButton>());
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
			HomeTests.Tap(dialog.buttons[1]);
			Assert.True(UnityPlayer.RunUntil(() => menu.gachaEvent.openButton.activeSelf));

			Assert.Equal(new List<int> { 1, -1 }, panel.Gacha.MonsterCounts);
			Assert.False(menu.isBusy);
		}
		finally
		{
			server.Stop();
		}
	}

	// A roll the player can't pay for (rainbow coins short of the price) is not asked for; the panel offers the
	// shop instead, and declining leaves the gacha ready to roll.
	[Fact]
	public void RollShortOfCoinsOffersTheShopInstead()
	{
		var server = JobPlayer.Start();
		try
		{
			JobPlayer.SyncPlayer();
			PlayerDataUtility.PlayerParameter.Setup(new MessageGetResourcesResponse(0, new List<MessageResourceInfo> { new MessageResourceInfo(100, 4) }));
			ModalDialogS dialog = HomeTests.SmallDialog();
			GachaMiracleMenu menu = MiracleMenu();
			UnityPlayer.RunFrames(2);
			menu.RequestMenuOpen();
			Assert.True(UnityPlayer.RunUntil(() => menu.scrollList.Count == 2));

			HomeTests.Tap(menu.scrollList.transform.Find("GachaPanelMiracle(Clone)/Panel/LargeButton").GetComponent<UIButton>());
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
			Assert.Equal(StaticMessage.GetMessage("$_GACHA_LACK_RAINBOW_COIN"), dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>().Text);
			HomeTests.Tap(dialog.buttons[2]);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
			Assert.True(menu.canRollMiracleGacha);
			Assert.False(menu.isBusy);
		}
		finally
		{
			server.Stop();
		}
	}
}
