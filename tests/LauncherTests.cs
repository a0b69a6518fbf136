using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class LauncherTests
{
	// The start through the Launcher's own first scene and scene builders, against the server stand-in: a
	// player saved on this device taps the title, the service and login answers are handled and Home is loaded.
	// Home opens its first menu, the news: the login bonus is shown until its OK, then the server's news fill the list,
	// and the ranking event's page opens in the event web view.
	[Fact]
	public void SavedPlayerLogsInFromTheTitleToHome()
	{
		TestPlayer.Start();
		var server = new GameServer();
		var answered = new List<string>();
		server.Log = name => { lock (answered) answered.Add(name); };
		server.Start(0);
		try
		{
			Launcher.Player.Boot(new Uri("http://127.0.0.1:" + server.Port), UnityPlayer.DataFolder, UnityPlayer.ResourcesFolder);
			PlayerPrefs.SetString("uuid", "a-saved-uuid");
			PlayerPrefs.SetString("userIdentifier", "100000000001");
			Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "Title" && GameObject.Find("TitleMenu/StartButton").transform.localScale == Vector3.one));

			Launcher.Player.Execute("tap TitleMenu/StartButton");
			Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "Home"));
			lock (answered) Assert.Equal(new[] { "service", "login" }, answered.GetRange(0, 2));
			Assert.Equal(100000000001L, Observer.UserProfile.userIdentifier);
			Assert.Equal(12, Observer.TutorialStatus.Step);

			DailyBonusDialog bonus = null;
			Assert.True(UnityPlayer.RunUntil(() => (bonus = UnityEngine.Object.FindObjectOfType<DailyBonusDialog>()) != null
				&& bonus.transform.localPosition == MenuVector.modalDialogPos && !bonus.panel.IsTransitioning));
			Launcher.Player.Execute("tap DailyBonusDialog(Clone)/Panel/OkButton");
			var list = InformationMenu.Instance.scrollList;
			Assert.True(UnityPlayer.RunUntil(() => list.Count > 0 && !bonus));
			Assert.Equal(new[] { "Welcome", "Maintenance finished" }, list.GetComponentsInChildren<BannerNews>().Select(b => b.title.Text));

			// The ranking event's banner opens the event page in the web view; its close button puts it away.
			Launcher.Player.Execute("tap GUI/InformationMenu/Panel/ScrollList/RankingEventBanner/Button");
			UniWebView page = null;
			Assert.True(UnityPlayer.RunUntil(() => (page = UnityEngine.Object.FindObjectOfType<UniWebView>()) != null && page.shown));
			Assert.StartsWith("http://localhost/ranking_event", page.url);
			Launcher.Player.Execute("tap GUI/EventWebView/Panel/Footer/CloseButton");
			Assert.True(UnityPlayer.RunUntil(() => !page));
		}
		finally
		{
			server.Stop();
		}
	}

	// The title's data check with the streamed scene bundle (s000) gone after the packages were installed: the check
	// fails, the title cleans the cache and brings the Start button back, and no login is asked.
	[Fact]
	public void MissingStreamedSceneBundleKeepsTheTitle()
	{
		string resources = Path.Combine(Path.GetTempPath(), "dragonfever-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(resources);
		foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Data")))
			File.Copy(file, Path.Combine(resources, Path.GetFileName(file)));
		TestPlayer.Start(resources);
		var server = new GameServer();
		var asked = new ConcurrentQueue<string>();
		server.Log = asked.Enqueue;
		server.Start(0);
		try
		{
			Launcher.Player.Boot(new Uri("http://127.0.0.1:" + server.Port), UnityPlayer.DataFolder, UnityPlayer.ResourcesFolder);
			Transform start = null;
			Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "Title" && (start = GameObject.Find("TitleMenu/StartButton").transform).localScale == Vector3.one));
			AssetLoader loader = AssetLoader.Create();
			SceneLoader.Instance.StartCoroutine(loader.Setup(progress => { }));   // installed as the title installs them
			Assert.True(UnityPlayer.RunUntil(loader.isReady));
			File.Delete(Path.Combine(resources, "s000.unity3d"));

			Launcher.Player.Execute("tap TitleMenu/StartButton");
			Assert.True(UnityPlayer.RunUntil(() => start.localScale == Vector3.zero));
			Assert.True(UnityPlayer.RunUntil(() => start.localScale == Vector3.one || !asked.IsEmpty));
			Assert.Empty(asked);
			Assert.False(loader.isReady());
		}
		finally
		{
			server.Stop();
			Directory.Delete(resources, true);
		}
	}
}
