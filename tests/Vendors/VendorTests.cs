using Dorbetor.PELRILIO.DragonFever.Client;
using System.Collections.Generic;
using System.Reflection;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;

// The store stand-in answers unpaid through the game's own purchase path, and the anti-cheat audit reports what it finds.
public class VendorTests
{
	static T Add<T>(string name, Transform parent) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	static SimSprite Sprite(string name, Transform parent)
	{
		var sprite = Add<SimSprite>(name, parent);
		sprite.states = new TextureAnim[1];
		return sprite;
	}

	// The rainbow-coin panel of the shop scene: its two panels, texts, item list with scroll bar, and the coin button prefab.
	static ShopButtonHandler Shop(MessageGetScChargeListResponse scChargeList)
	{
		var shop = Add<ShopButtonHandler>("ShopButtonHandler", null);
		Transform t = shop.transform;
		shop.returnMenu = Add<UIPanel>("ReturnMenu", t);
		shop.itemSelect = Add<UIPanel>("ItemSelect", t);
		shop.returnMenuTitle = Add<SpriteText>("Title", t);
		shop.returnMenuNum = Add<SpriteText>("Num", t);
		shop.messageBox = Add<SpriteText>("MessageBox", t);
		shop.itemList = Add<UIScrollList>("ItemList", t);
		shop.itemScrollBar = Add<ScrollBar>("ScrollBar", t);
		shop.itemScrollBar.moveBar = new GameObject("MoveBar");
		shop.itemScrollBar.Bar = new[] { Sprite("BarTop", t), Sprite("BarMiddle", t), Sprite("BarBottom", t) };
		shop.itemScrollBar.Base = new[] { Sprite("BaseTop", t), Sprite("BaseMiddle", t), Sprite("BaseBottom", t) };

		shop.rainbowCoinPrefab = Add<UIListItemContainer>("RainbowCoin", t);
		shop.rainbowCoinPrefab.gameObject.AddComponent<Animation>();
		var coin = Add<RainbowCoinButton>("Button", shop.rainbowCoinPrefab.transform);
		Transform c = coin.transform;
		coin.name = new[] { Add<SpriteText>("Name", c) };
		coin.description = Add<SpriteText>("Description", c);
		coin.buyLabel = Add<SpriteText>("BuyLabel", c);
		coin.priceLabel = Add<SpriteText>("Price", c);
		coin.bonus = new GameObject("Bonus");
		coin.bonus.transform.parent = c;
		coin.badge = Sprite("Badge", c);
		coin.icon = Sprite("Icon", c);
		coin.expirationDate = new GameObject("ExpirationDate");
		coin.expirationDate.transform.parent = c;
		var button = coin.gameObject.AddComponent<UIButton>();
		coin.gameObject.AddComponent<BoxCollider>();
		button.scriptWithMethodToInvoke = coin;
		button.methodToInvoke = "OnClick";
		shop.SetScChargeList(scChargeList);
		return shop;
	}

	// The shop lists the store's coin packs; buying one asks the store, which answers that nothing was paid:
	// the billing error is shown, the shop takes taps again, no purchase is committed to the server and none is kept to retry.
	[Fact]
	public void RainbowCoinPurchaseEndsUnpaidAndSendsNoBuyRequest()
	{
		var server = ServerExchangeTests.StartServer();
		StaticMessage.Init("ja");
		HomeTests.Residents();
		GameObject.Find("Observer").AddComponent<NativeObserver>();
		var dialog = HomeTests.SmallDialog();
		var sent = new List<string>();
		server.Log = name => { lock (sent) sent.Add(name); };
		try
		{
			var packs = new List<MessageScChargeInfo> { new MessageScChargeInfo("coin.pack.6", 6, 0, null, 0) };
			ShopButtonHandler shop = Shop(new MessageGetScChargeListResponse(0, packs));
			UnityPlayer.RunFrames(2);

			shop.SendMessage("OnRainbowCoinButton");
			Assert.True(UnityPlayer.RunUntil(() => shop.itemList.Count == 1));
			var coin = ((UIListItemContainer)shop.itemList.GetItem(0)).GetComponentInChildren<RainbowCoinButton>();
			Assert.Equal("-", coin.priceLabel.Text);

			HomeTests.Tap(coin.GetComponent<UIButton>());
			Assert.True(ItemButton.IsBusy);
			Assert.True(UnityPlayer.RunUntil(() => !ItemButton.IsBusy));
			Assert.True(dialog.IsOpen);
			Assert.Equal(StaticMessage.GetMessage("$_BILLING_ERROR_ANDROID"), dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>().Text);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.panel.IsTransitioning));
			HomeTests.Tap(dialog.buttons[0]);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
			Assert.Empty(sent);
			Assert.Equal(string.Empty, PlayerPrefs.GetString("recipt", string.Empty));
		}
		finally
		{
			server.Stop();
		}
	}

	static List<ServerConnection.RequestParameters> Queued(string list)
	{
		return (List<ServerConnection.RequestParameters>)typeof(ServerConnection).GetField(list, BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
	}

	// A clean battle reports nothing; the team's HP written past its maximum behind the auditor's back (as a
	// memory editor would) is reported at the battle's end as OVER_HP in a get_options request.
	[Fact]
	public void HpRaisedBehindTheAuditorsBackIsReportedAsOverHp()
	{
		var server = Battle.Begin(Battle.Rounds(new[] { Battle.Enemy(2001, 300) }), 1001, 1002);
		server.Stop();   // the audit only queues its report
		ServerConnection.ResetRequest(0);
		ServerConnection.ResetRequest(1);

		var clean = new MissionAuditor();
		clean.OnBeforeGameStart();
		clean.OnUpdate();
		clean.OnGameEnd();
		Assert.Empty(Queued("PendingMessagesPrimary"));
		Assert.Empty(Queued("PendingMessagesSecondary"));

		MonsterTeamInfo team = MissionGlobal.Mission.MyMonsterTeam;
		var auditor = new MissionAuditor();
		auditor.OnBeforeGameStart();
		auditor.OnUpdate();
		typeof(MonsterTeamInfo).GetField("StartPosition", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(team, 1000000);
		auditor.OnUpdate();
		auditor.OnGameEnd();

		var queued = new List<ServerConnection.RequestParameters>();
		queued.AddRange(Queued("PendingMessagesPrimary"));
		queued.AddRange(Queued("PendingMessagesSecondary"));
		ServerConnection.ResetRequest(0);
		ServerConnection.ResetRequest(1);
		var report = Assert.IsType<MessageGetOptionsRequest>(Assert.Single(queued).Body);
		Assert.Equal(new List<int> { (int)AUDIT_RESULT.OVER_HP }, report.OptionTypes);
	}
}
