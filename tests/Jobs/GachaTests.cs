using Dorbetor.PELRILIO.DragonFever.Client;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class GachaTests
{
	static GameObject Hidden(string name, Component parent)
	{
		GameObject go = JobPlayer.Part<Transform>(name, parent).gameObject;
		go.SetActive(false);
		return go;
	}

	// The summoning demo of the GachaEvent scene, as far as it goes before the player opens the box; its background
	// and buttons are hidden until a summon.
	static GachaEvent Demo()
	{
		var root = new GameObject("GachaEvent");
		root.SetActive(false);
		var demo = root.AddComponent<GachaEvent>();
		demo.rareMonsterTwincle = JobPlayer.Prefab("RareMonsterTwincle");
		demo.animationBG = Hidden("AnimationBG", demo);
		demo.boxTwincle = JobPlayer.Part<Animation>("BoxTwincle", demo);
		demo.boxAnim = JobPlayer.Sprite("BoxAnim", demo);
		demo.boxAnim.gameObject.AddComponent<Animation>();
		demo.gachamonAnim = JobPlayer.Sprite("GachamonAnim", demo);
		demo.gachamonAnim.gameObject.AddComponent<Animation>();
		demo.boxSprite = JobPlayer.Sprite("Box", demo);
		demo.gachamonSprite = JobPlayer.Sprite("Gachamon", demo);
		demo.openButton = Hidden("OpenButton", demo);
		demo.closeButton = Hidden("CloseButton", demo);
		demo.retryButton = Hidden("RetryButton", demo);
		demo.closeOnlyButton = Hidden("CloseOnlyButton", demo);
		root.SetActive(true);
		new GameObject("MonsterDetailDialog").AddComponent<MonsterDetailDialog>();
		return demo;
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
		GameObject monster = JobPlayer.Prefab("MonsterPanel");
		monster.AddComponent<TutorialMonsterImage>();
		monster.AddComponent<Animation>();
		panel.monsterPanelPrefab = monster;
		panel.monsterPanelContainer = JobPlayer.Part<Transform>("Monsters", panel).gameObject;
		foreach (string name in new[] { "titleText", "limitText", "largeButtonText", "largeButtonDoText", "monsterNameText",
			"monsterParameterText", "giftText", "ownCoinDualTextRainbowCoin", "ownCoinDualTextPremiumTicket", "ownCoinSingleText" })
			typeof(GachaPanelMiracle).GetField(name).SetValue(panel, JobPlayer.Part<SpriteText>(name, panel));
		foreach (string name in new[] { "gift", "monsterEvolutionBefore", "monsterEvolutionAfter", "ownCoinDual", "ownCoinSingle" })
			typeof(GachaPanelMiracle).GetField(name).SetValue(panel, JobPlayer.Part<Animation>(name, panel).gameObject);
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
}
