using Dorbetor.PELRILIO.DragonFever.Client;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Data migration: a player takes over the game data of another device through DataMigrationMenu.
public class DataMigrationTests
{
	static T Add<T>(string name, Component parent) where T : Component { return HomeTests.Add<T>(name, parent.transform); }

	// The menu as its scene holds it: its panel, the three buttons, the panel to enter the other device's ID (three
	// fields of four digits) and password with its OK button, the panels to make and view a password (with the scroll
	// list and the scroll bar it clones into the view panel's parts).
	static DataMigrationMenu Menu()
	{
		var menu = new GameObject("DataMigrationMenu").AddComponent<DataMigrationMenu>();
		var panel = Add<UIPanel>("Panel", menu);
		menu.backButton = Add<UIButton>("BackButton", panel);
		menu.fromOtherButton = Add<UIButton>("FromOtherButton", panel);
		menu.toOtherButton = Add<UIButton>("ToOtherButton", panel);
		menu.panelInputPassword = Add<UIPanel>("InputPassword", menu);
		menu.inputIDArea = new UITextField[3];
		menu.inputUserID = new SpriteText[3];
		for (int i = 0; i < 3; i++)
		{
			menu.inputIDArea[i] = Add<UITextField>("ID" + i, menu.panelInputPassword);
			menu.inputIDArea[i].gameObject.AddComponent<BoxCollider>();
			menu.inputIDArea[i].spriteText = menu.inputUserID[i] = Add<SpriteText>("Text", menu.inputIDArea[i]);
		}
		var password = Add<UITextField>("Password", menu.panelInputPassword);
		password.gameObject.AddComponent<BoxCollider>();
		password.spriteText = menu.inputPassword = Add<SpriteText>("Text", password);
		HomeTests.Button("OkButton", menu.panelInputPassword.transform, menu, "OnInputOkButton");
		menu.panelMakePassword = Add<UIPanel>("MakePassword", menu);
		menu.inputPasswordField = Add<UITextField>("PasswordField", menu.panelMakePassword);
		menu.makePassword = Add<SpriteText>("MakePasswordText", menu.panelMakePassword);
		menu.panelViewPassword = Add<UIPanel>("ViewPassword", menu);
		new GameObject("Parts").transform.parent = menu.panelViewPassword.transform;
		menu.viewUserID = Add<SpriteText>("UserID", menu.panelViewPassword);
		menu.viewPassword = Add<SpriteText>("Password", menu.panelViewPassword);
		menu.scrollList = Add<UIScrollList>("ScrollList", menu.panelViewPassword);
		menu.scrollBar = HomeTests.ScrollBar(menu.transform);
		return menu;
	}

	// The other device's ID and password entered and confirmed: restore_switch hands them to the server; on its
	// success the player's profile takes that ID with a new uuid (saved), and after the success dialog the game logs
	// in again as that player and reboots to the title.
	[Fact]
	public void TakingOverAnotherDevicesDataLogsInAsThatPlayerAndReboots()
	{
		TestPlayer.Start();
		var server = new GameServer();
		var sent = new List<string>();
		server.Log = name => { lock (sent) sent.Add(name); };
		server.Start(0);
		try
		{
			FirstScene.Boot(server);
			Observer.UserProfile.uuid = "this-device-uuid";
			Observer.UserProfile.userIdentifier = 100000000001;
			Observer.UserProfile.Save();
			new GameObject("NetworkService").AddComponent<NetworkService>().OnReceiveResponse += ok => { };
			Assert.True(UnityPlayer.RunUntil(() => NetworkManager.Instance.ServiceResponse != null));
			var titles = 0;
			UnityPlayer.RegisterScene("Title", () => titles++);
			DataMigrationMenu menu = Menu();
			UnityPlayer.RunFrames(2);

			menu.inputIDArea[0].SetInputText("2000");
			menu.inputIDArea[1].SetInputText("0000");
			menu.inputIDArea[2].SetInputText("0042");
			menu.inputPassword.Text = "pass42";
			HomeTests.Tap(menu.panelInputPassword.transform.Find("OkButton").GetComponent<UIButton>());
			var asked = GameObject.Find("ModalDialog/ModalDialogS/Panel/ScrollList/TextArea").GetComponent<SpriteText>();
			Assert.Equal(StaticMessage.GetMessage("$_MIGRATION_INPUTPASS_NOTICE"), asked.Text);
			FirstScene.Answer(1);
			FirstScene.Answer(0);
			Assert.True(UnityPlayer.RunUntil(() => titles == 1));

			lock (sent) Assert.Equal(new[] { "restore_switch", "login" }, sent.GetRange(sent.Count - 2, 2));
			Assert.Equal(200000000042L, Observer.UserProfile.userIdentifier);
			Assert.NotEqual("this-device-uuid", Observer.UserProfile.uuid);
			Assert.Equal("200000000042", PlayerPrefs.GetString("userIdentifier"));
			Assert.Equal(Observer.UserProfile.uuid, PlayerPrefs.GetString("uuid"));
		}
		finally
		{
			server.Stop();
		}
	}
}
