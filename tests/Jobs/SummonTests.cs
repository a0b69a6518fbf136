using System.Collections.Generic;
using System.Linq;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;
using static HomeTests;

// The summon menu, as Home's Gacha button opens it.
public class SummonTests
{
	// The SummonMenu scene's menu under Home's GUI: its panel, the summon buttons and tabs it copies from their
	// prefabs, the header, the billboard of featured monsters and the player's coins.
	static SummonMenu Menu(Transform gui)
	{
		var root = new GameObject("SummonMenu");
		root.SetActive(false);
		root.transform.parent = gui;
		var menu = root.AddComponent<SummonMenu>();
		menu.panel = JobPlayer.Part<UIPanel>("Panel", menu);
		menu.buttons = JobPlayer.Part<Transform>("Buttons", menu.panel).gameObject;
		menu.tabs = JobPlayer.Part<Transform>("Tabs", menu.panel).gameObject;
		menu.buttonPrefab = JobPlayer.Prefab("SummonButton");
		var summon = menu.buttonPrefab.AddComponent<SummonButton>();
		JobPlayer.Fill(summon);
		Button("Button", summon.transform, summon, "OnTap");
		menu.tabPrefab = JobPlayer.Prefab("SummonTab");
		var tab = menu.tabPrefab.AddComponent<SummonTab>();
		tab.inactiveButton = Button("Button", tab.transform, tab, "OnTap");
		JobPlayer.Fill(tab);
		menu.billboard = JobPlayer.Part<SummonBillboard>("Billboard", menu.panel);
		menu.billboard.image = JobPlayer.Part<SimpleSprite>("Image", menu.billboard);
		JobPlayer.Fill(menu.billboard);
		menu.contentsButton = Button("ContentsButton", menu.panel.transform, menu, "OnContentsButton");
		menu.magicSummonButton = Button("MagicSummonButton", menu.panel.transform, menu, "OnMagicSummon");
		JobPlayer.Fill(menu);
		root.SetActive(true);
		return menu;
	}

	// Home's Gacha button opens SummonMenu with the server stand-in's summons, the first one shown with its prices
	// and the player's coins of its kind; a tab shows another; the billboard goes round its featured monsters. A
	// summon with no room for it in the monster box asks for the shop's list and opens the box-full dialog of the
	// ModalDialog scene with the box-space item's quantity and price; when that list cannot be had, it does not open.
	[Fact]
	public void GachaButtonShowsTheSummonsAndAFullBoxOpensTheBoxFullDialog()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			FirstScene.Boot(server);
			MessageCacheData.Clear();   // as at Home's start: the summon and shop lists are asked of the server
			JobPlayer.SyncPlayer();
			var gui = new GameObject("GUI");
			UIButton gacha = Button("GachaButton", gui.transform, null, null);
			SummonMenu menu = Menu(gui.transform);
			var controller = Add<HomeMenuController>("HomeMenuController");
			Add<AssetCacheManager>("AssetCacheManager");   // the residents the billboard loads its monsters' images through
			Add<TextureManager>("TextureManager");
			UnityPlayer.RunFrames(2);
			controller.AttachInputDelegate(HomeMenuController.MenuType.Gacha, "GachaButton", "SummonMenu", "SummonMenu/Panel", true);

			Tap(gacha);
			Assert.True(UnityPlayer.RunUntil(() => menu.headerText.Text == "Premium summon" && !menu.panel.IsTransitioning));
			SummonTab[] tabs = menu.tabs.GetComponentsInChildren<SummonTab>(true).Where(t => t.gameObject.activeSelf).ToArray();
			Assert.Equal(new[] { "Premium summon", "Friendship summon" }, tabs.Select(t => t.summonInfo.Message));
			SummonButton[] buttons = menu.buttons.GetComponentsInChildren<SummonButton>();
			Assert.Equal(new[] { "5", "50" }, buttons.Select(b => b.value.Text));
			Assert.Equal("5", menu.availableCoinText.Text);

			Tap(tabs[1].inactiveButton);
			Assert.True(UnityPlayer.RunUntil(() => menu.headerText.Text == "Friendship summon"));
			Assert.Equal(new[] { "200", "2,000" }, buttons.Select(b => b.value.Text));
			Assert.Equal("300", menu.availableCoinText.Text);

			// featured monsters: after a tap on the right arrow the billboard goes on round to the first one by itself
			SummonBillboard billboard = menu.billboard;
			billboard.Setup(new List<int> { 5014, 7 });
			Assert.True(UnityPlayer.RunUntil(() => !billboard.IsBusy && billboard.monsterName.Text != ""));
			string first = billboard.monsterName.Text;
			billboard.OnRightArrow();
			var names = new HashSet<string>();
			for (int frame = 0; frame < 15 * 60; frame++)
			{
				UnityPlayer.RunFrames(1);
				names.Add(billboard.monsterName.Text);
			}
			Assert.Contains(first, names);

			// the box holds 3 monsters and has 3: one more does not fit
			PlayerDataUtility.PlayerParameter.Setup(new MessageGetPlayerStatusResponse(0, 8, 1100, 3, "Player", false, 0, 5, 30));
			Tap(buttons[0].GetComponentInChildren<UIButton>());
			MonsterBoxFull full = null;
			Assert.True(UnityPlayer.RunUntil(() => (full = Object.FindObjectOfType<MonsterBoxFull>()) != null
				&& full.transform.localPosition == MenuVector.modalDialogPos && !full.panel.IsTransitioning));
			Assert.Equal("+5", full.quantity.Text);
			Assert.Equal("3", full.price.Text);

			// without the server, in the tutorial (whose error dialog offers Close): Close gives up on the shop's list,
			// the error dialog does not come back and no second box-full dialog opens
			ShopManager.Flush();
			server.Stop();
			Observer.TutorialStatus.TutorialPlaying = true;
			Tap(buttons[0].GetComponentInChildren<UIButton>());
			ModalDialogS error = ModalDialog.Error;
			Assert.True(UnityPlayer.RunUntil(() => error.IsOpen && !error.panel.IsTransitioning));
			Tap(error.buttons[2]);
			Assert.True(UnityPlayer.RunUntil(() => !error.IsOpen));
			Assert.False(UnityPlayer.RunUntil(() => error.IsOpen || Object.FindObjectsOfType<MonsterBoxFull>().Length > 1, 2));

			// a premium summon, confirmed, keeps the menu busy while it is being sent, until its answer (here Close)
			GachaTests.Demo();
			Tap(tabs[0].inactiveButton);
			Assert.True(UnityPlayer.RunUntil(() => menu.headerText.Text == "Premium summon" && !SummonMenu.IsBusy));
			Tap(buttons[0].GetComponentInChildren<UIButton>());
			ModalDialogS confirm = ModalDialog.Small;
			Assert.True(UnityPlayer.RunUntil(() => confirm.IsOpen && !confirm.panel.IsTransitioning));
			Tap(confirm.buttons[1]);
			Assert.True(UnityPlayer.RunUntil(() => error.IsOpen && !error.panel.IsTransitioning));
			Assert.True(SummonMenu.IsBusy);
			Tap(error.buttons[2]);
			Assert.True(UnityPlayer.RunUntil(() => !error.IsOpen && !SummonMenu.IsBusy));
		}
		finally
		{
			server.Stop();
		}
	}
}
