using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Xunit;
using static HomeTests;

// Job 8: what the Home's information menu reads from the server: the login bonus and the ticker.
public class NewsTests
{
	// Job 8: the login bonus as the information menu starts it (a LoginBonusReader under the menu): the server
	// stand-in's bonus presents are shown in the bonus dialog; its OK button closes it, the reader tells the menu
	// it is done and goes.
	[Fact]
	public void LoginBonusFromTheServerIsShownUntilOk()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			StaticMessage.Init("ja");
			MenuPlayer.LoadTables();
			Residents();
			Launcher.Scenes.ModalDialogScene();
			var dialog = ModalDialog.Bonus;
			var menu = new GameObject("InformationMenu");
			UnityPlayer.RunFrames(2);

			bool done = false;
			var reader = GameObjectUtility.CreateWithComponent<LoginBonusReader>(menu);
			reader.OnClose += () => done = true;
			Assert.True(UnityPlayer.RunUntil(() => dialog.IsOpen && !dialog.panel.IsTransitioning));
			string text = dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>().Text;
			Assert.Contains("1,000 GOLD_COIN", text);
			Assert.True(dialog.imageObj[0].gameObject.activeSelf);
			Assert.False(done);

			Tap(dialog.buttons[0]);
			Assert.True(UnityPlayer.RunUntil(() => done && !reader));
			Assert.False(dialog.IsOpen);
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
