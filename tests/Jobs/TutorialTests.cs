using System;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Xunit;

// The tutorial as the game runs it: its steps kept by the server and TutorialStatus, TutorialLoadLevel
// continuing at a step in its scene, and a tutorial sequence moved on by the tutorial's button.
public class TutorialTests
{
	static T Add<T>(string name, Component parent) where T : Component { return HomeTests.Add<T>(name, parent.transform); }

	static UIButton Button(string name, Component parent, MonoBehaviour target, string method)
	{
		return HomeTests.Button(name, parent.transform, target, method);
	}

	static UIPanel[] Panels(string name, Component parent, int count)
	{
		var panels = new UIPanel[count];
		for (int i = 0; i < count; i++) panels[i] = Add<UIPanel>(name + i, parent);
		return panels;
	}

	static SpriteText[] Texts(string name, Component parent, int count)
	{
		var texts = new SpriteText[count];
		for (int i = 0; i < count; i++) texts[i] = Add<SpriteText>(name + i, parent);
		return texts;
	}

	static TutorialMonsterImage[] Images(string name, Component parent, int count)
	{
		var images = new TutorialMonsterImage[count];
		for (int i = 0; i < count; i++) images[i] = Launcher.Scenes.MonsterImage(name + i, parent);
		return images;
	}

	// The additive "Tutorial" scene: the talk scene and the partner select scene (its three partners, each a button,
	// and the confirm panel with its OK button) under the Tutorial, and the button over the screen that moves it on.
	static void TutorialScene()
	{
		var root = new GameObject("Tutorial");
		root.SetActive(false);
		var tutorial = root.AddComponent<Tutorial>();
		var talk = Launcher.Scenes.Talk(tutorial);

		var partner = Add<TutorialScenePartnerSelect>("PartnerSelect", tutorial);
		partner.panel = Add<UIPanel>("Panel", partner);
		partner.fader = HomeTests.Fader(partner.transform).GetComponent<Fader>();
		var select = partner.partnerSelect = Add<TutorialPartnerSelect>("Partners", partner);
		select.panelBefore = Panels("Before", select, 3);
		select.panelAfter = Panels("After", select, 3);
		select.imageBefore = Images("ImageBefore", select, 3);
		select.imageAfter = Images("ImageAfter", select, 3);
		select.partnerName = Texts("Name", select, 3);
		select.partnerStatusText = Texts("Status", select, 3);
		for (int i = 1; i <= 3; i++) Button("Partner" + i, select, partner, "OnSelectPartner" + i);
		var confirm = partner.partnerConfirm = Add<TutorialPartnerConfirm>("Confirm", partner.panel);
		confirm.imageBefore = Launcher.Scenes.MonsterImage("ImageBefore", confirm);
		confirm.imageAfter = Launcher.Scenes.MonsterImage("ImageAfter", confirm);
		confirm.partnerName = Add<SpriteText>("Name", confirm);
		confirm.partnerStatusText = Add<SpriteText>("Status", confirm);
		confirm.confirmText = Add<SpriteText>("ConfirmText", confirm);
		confirm.panel = Panels("Panel", confirm, 2);
		Button("OkButton", confirm, partner, "OnConfirm");

		tutorial.scenes = new[] { talk.gameObject, new GameObject("InMission"), new GameObject("Present"), partner.gameObject };
		tutorial.button = Button("Button", tutorial, tutorial, "OnButton").gameObject;
		root.SetActive(true);
	}

	static void Tap(string path)
	{
		HomeTests.Tap(GameObject.Find(path).GetComponent<UIButton>());
	}

	// Taps the tutorial's button (while it shows) each frame until the condition holds.
	static bool TapTutorialUntil(Func<bool> condition)
	{
		return UnityPlayer.RunUntil(() => {
			GameObject button = GameObject.Find("Tutorial/Button");
			if (button != null) HomeTests.Tap(button.GetComponent<UIButton>());
			return condition();
		});
	}

	// The partner step (5) as the game runs it: TutorialLoadLevel continues at step 5 in TutorialPartnerSelectMenu,
	// whose sequence talks, lets the player pick a partner (saved by TutorialStatus), tells the server the step is
	// done (set_tutorial) and continues at step 6 in TutorialMissionMenu. The next start's Observer loads the partner.
	[Fact]
	public void PartnerStepSavesThePartnerAndContinuesAtTheNextStep()
	{
		TestPlayer.Start();
		var server = new GameServer();
		server.Start(0);
		try
		{
			FirstScene.Boot(server);
			UnityPlayer.RegisterScene("Tutorial", TutorialScene);
			UnityPlayer.RegisterScene("TutorialPartnerSelectMenu", () => new GameObject("TutorialPartnerSelectMenu").AddComponent<TutorialPartnerSelectMenu>());
			UnityPlayer.RegisterScene("TutorialMissionMenu", () => { });

			Observer.TutorialStatus.Step = 5;
			TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
			Assert.True(TapTutorialUntil(() => GameObject.Find("Tutorial/PartnerSelect") != null && GameObject.Find("Tutorial/Talk") == null));
			UnityPlayer.RunFrames(1);
			Tap("Tutorial/PartnerSelect/Partners/Partner2");
			Assert.True(UnityPlayer.RunUntil(() => !GameObject.Find("Tutorial/PartnerSelect/Panel").GetComponent<UIPanel>().IsTransitioning));
			Tap("Tutorial/PartnerSelect/Panel/Confirm/OkButton");
			Assert.True(TapTutorialUntil(() => Application.loadedLevelName == "TutorialMissionMenu"));
			Assert.Equal(6, Observer.TutorialStatus.Step);
			int partner = Tutorial.Settings.PartnerMonsterBefore[1].Id;
			Assert.Equal(partner, Observer.TutorialStatus.PartnerMonsterId);

			FirstScene.Boot(server);
			Assert.Equal(partner, Observer.TutorialStatus.PartnerMonsterId);
		}
		finally
		{
			server.Stop();
		}
	}

	// A start at a battle step (the step login's get_tutorial gives) continues in MissionMain with that tutorial
	// mission: at step 9 the last one, the saved partner grown to level 3 in the team, run by the skill tutorial's
	// controller (MissionMain picks it by the step TutorialLoadLevel hands on).
	[Fact]
	public void BattleStepContinuesInMissionMainWithTheSavedPartner()
	{
		TestPlayer.Start();
		var server = new GameServer();
		server.Start(0);
		try
		{
			FirstScene.Boot(server);
			Observer.TutorialStatus.PartnerMonsterId = 5007;
			Observer.TutorialStatus.Save();
			FirstScene.Boot(server);
			UnityPlayer.RegisterScene("MissionMain", () => new GameObject("MissionMain").AddComponent<MissionMain>());

			Observer.TutorialStatus.Step = 9;
			TutorialLoadLevel.Continue(Observer.TutorialStatus.Step);
			Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "MissionMain" && MissionGlobal.Main != null));
			Assert.IsType<MissionControllerTutorialSkill>(MissionGlobal.Controller);
			CurrentMissionData mission = MissionGlobal.Mission;
			Assert.Equal(9, mission.TutorialSeqInfo.Step);
			Assert.Equal(103, mission.MissionInfo.ID);
			MonsterInfo partner = mission.MyMonsterTeam.GetMonster(2);
			Assert.Equal(5007, partner.Id);
			Assert.Equal(3, partner.Level);
		}
		finally
		{
			server.Stop();
		}
	}
}
