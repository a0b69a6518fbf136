using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Xunit;
using static HomeTests;

// The debug menu the game ships for its testers.
public class DebugMenuTests
{
	// The debug menu opened by its button shows the player's ids and, while the tutorial is not done, the
	// skip-tutorial button (not the daily-bonus one); its add-monster button sends the typed monster to the server
	// stand-in as a debug request, says so, and reloads the player's monster box from the server's answer.
	[Fact]
	public void DebugMenuAddsAMonsterThroughTheServer()
	{
		var server = ServerExchangeTests.StartServer();
		var asked = new List<string>();
		server.Log = name => { lock (asked) asked.Add(name); };
		try
		{
			StaticMessage.Init("ja");
			MenuPlayer.LoadTables();
			Residents();
			ServerExchangeTests.AwakeObserver();
			Observer.UserProfile.userIdentifier = 100000000001;
			var menu = Add<DebugMenu>("DebugMenu");
			menu.panel = Add<UIPanel>("Panel", menu.transform);
			Transform p = menu.panel.transform;
			menu.fader = Fader(menu.transform).GetComponent<Fader>();
			menu.uuidText = Text("Uuid", p);
			menu.userIdentifierText = Text("UserIdentifier", p);
			menu.errorLogText = Text("ErrorLog", p);
			menu.statusText = Text("Status", p);
			menu.monsterId = Text("MonsterId", p);
			menu.monsterExp = Text("MonsterExp", p);
			menu.monsterSkillLevel = Text("MonsterSkillLevel", p);
			menu.skipTutorialButton = Button("SkipTutorial", p, menu, "OnTutorialSkipButton");
			menu.dailyBonusButton = Button("DailyBonus", p, menu, "OnDebugDailyBonus");
			menu.heroicMissionButton = Button("HeroicMission", p, menu, "OnHeroicMissionButton");
			menu.winMission = Button("WinMission", p, menu, "OnWinMission");
			menu.loseMission = Button("LoseMission", p, menu, "OnLoseMission");
			var open = Button("OpenClose", menu.transform, menu, "OnOpenCloseButton");
			var addMonster = Button("AddMonster", p, menu, "OnAddMonsterButton");
			UnityPlayer.RunFrames(2);

			Tap(open);
			Assert.Equal("userIdentifier : 100000000001", menu.userIdentifierText.Text);
			Assert.True(menu.skipTutorialButton.gameObject.activeSelf);
			Assert.False(menu.dailyBonusButton.gameObject.activeSelf);

			menu.monsterId.Text = "5014";
			menu.monsterExp.Text = "0";
			menu.monsterSkillLevel.Text = "1";
			Tap(addMonster);
			Assert.True(UnityPlayer.RunUntil(() => !ServerConnection.IsBusy && PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList.Count > 0));
			Assert.Equal("add!! monster[id:5014,exp:0,skilllv[1]", menu.statusText.Text);
			lock (asked) Assert.Equal(new[] { "debug_add_monster", "get_monsters" }, asked);
			Assert.Equal(3, PlayerDataUtility.PlayerData.PlayerMyMonster.MyMonsterInfoList.Count);
		}
		finally
		{
			server.Stop();
		}
	}
}
