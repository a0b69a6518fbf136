using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;
using Xunit;
using static HomeTests;

// What the Home's information menu reads from the server: the login bonus, the news and the ticker.
public class NewsTests
{
	// The daily login bonus as the information menu starts it (a LoginBonusReader under the menu): the server
	// stand-in's bonus presents are shown in the daily bonus dialog over the slots of the next days; its OK closes it,
	// the reader tells the menu it is done and goes. Then a news banner tapped asks the server for that news and shows
	// its title and body in the news dialog until its OK.
	[Fact]
	public void LoginBonusThenNewsDetailFromTheServer()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			StaticMessage.Init("ja");
			MenuPlayer.LoadTables();
			Residents();
			Launcher.Scenes.ModalDialogScene();
			var menu = new GameObject("InformationMenu");
			UnityPlayer.RunFrames(2);

			bool done = false;
			var reader = GameObjectUtility.CreateWithComponent<LoginBonusReader>(menu);
			reader.OnClose += () => done = true;
			DailyBonusDialog bonus = null;
			Assert.True(UnityPlayer.RunUntil(() => (bonus = Object.FindObjectOfType<DailyBonusDialog>()) != null
				&& bonus.transform.localPosition == MenuVector.modalDialogPos && !bonus.panel.IsTransitioning));
			Assert.Contains("1,000 GOLD_COIN", bonus.prizeText.Text);
			Assert.Equal(8, bonus.panel.transform.Find("Grid").childCount);
			Assert.False(done);
			Tap(bonus.panel.transform.Find("OkButton").GetComponent<UIButton>());
			Assert.True(UnityPlayer.RunUntil(() => done && !reader && !bonus));

			var news = Add<BannerNews>("BannerNews", menu.transform);
			news.button = Button("Button", news.transform, null, null);
			news.title = Text("Title", news.transform);
			news.iconObj = Sprite("Icon");
			news.Setup(new MessageNotificationHeaderInfo(1, 0, "Welcome", 1404950400, 0));
			UnityPlayer.RunFrames(1);
			Tap(news.button);
			var dialog = ModalDialog.SNS;
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
			Assert.Equal("Welcome", dialog.titleText.Text);
			Assert.StartsWith("Thank you for playing", dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>().Text);
			Tap(dialog.buttons[0]);
			Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
		}
		finally
		{
			server.Stop();
		}
	}

	// The ticker is asked of the server only when the status says it changed; otherwise the one kept from the
	// last answer is shown again, with no request.
	[Fact]
	public void TickerIsAskedForOnlyWhenChanged()
	{
		var server = ServerExchangeTests.StartServer();
		var asked = new List<string>();
		server.Log = name => { lock (asked) asked.Add(name); };
		try
		{
			var ticker = Add<TickerMessage>("TickerMessage");
			ticker.message = Text("Message", ticker.transform);
			UnityPlayer.RunFrames(1);
			int shown = 0;
			ticker.Callback = () => shown++;

			ticker.ReceiveMessage(true, 1);
			Assert.True(UnityPlayer.RunUntil(() => shown == 1));
			Assert.True(ticker.Exist);
			Assert.Equal("Double gold this weekend", ticker.message.Text);

			ticker.message.Text = "";
			ticker.ReceiveMessage(false, 1);
			UnityPlayer.RunFrames(5);
			Assert.Equal(2, shown);
			Assert.Equal("Double gold this weekend", ticker.message.Text);
			lock (asked) Assert.Equal(new[] { "get_ticker_message" }, asked);
		}
		finally
		{
			server.Stop();
		}
	}
}
