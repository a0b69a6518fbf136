using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

public class GachaTests
{
	// The summoning demo of the GachaEvent scene, as far as it goes before the player opens the box.
	static GachaEvent Demo()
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
		panel.monsterPanelPrefab = JobPlayer.Prefab("MonsterPanel");
		panel.monsterPanelPrefab.AddComponent<TutorialMonsterImage>();
		panel.monsterPanelPrefab.AddComponent<Animation>();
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

	// Job 12 (issue 8: a gacha roll response read into the menu's data): the miracle gacha opened from the server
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

	// Job 12: a roll the player can't pay for (rainbow coins short of the price) is not asked for; the panel offers the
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
