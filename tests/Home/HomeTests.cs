using Dorbetor.PELRILIO.DragonFever.Client;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Home and its parts: a scene change behind FadeManager's fade, a menu opened through HomeMenuObserver and closed
// by its back button, the small modal dialog, and the option dialog's settings kept over a restart.
public class HomeTests
{
	internal static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	// A tap as EZGUI's UIManager delivers it: the control's own input entry hears PRESS, then TAP.
	internal static void Tap(AutoSpriteControlBase control)
	{
		var ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
		control.OnInput(ref ptr);
		ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.TAP };
		control.OnInput(ref ptr);
	}

	internal static UIButton Button(string name, Transform parent, MonoBehaviour target, string method)
	{
		var button = Add<UIButton>(name, parent);
		button.gameObject.AddComponent<BoxCollider>();
		button.scriptWithMethodToInvoke = target;
		button.methodToInvoke = method;
		return button;
	}

	// The first scene's managers: scene loader, fade, sound, input blocker, back-button stack, push settings, player.
	internal static (SceneLoader loader, FadeManager fade) Residents()
	{
		var root = new GameObject("Observer");
		Object.DontDestroyOnLoad(root);
		var loader = Add<SceneLoader>("SceneLoader", root.transform);
		loader.cameraGUI = Add<Camera>("CameraGUI", root.transform);
		var fade = Add<FadeManager>("FadeManager", root.transform);
		fade.fadeSprite = Add<SimpleSprite>("FadeSprite", fade.transform);
		fade.fence = new GameObject("Fence");
		fade.fence.transform.parent = fade.transform;
		var se = Add<UnitySeHandler>("SeHandler", root.transform);
		se.control = new UnitySeHandler.Control[0];
		Add<UnityBgmHandler>("BGMHandler", root.transform).prefabs = new UnityBgmHandler.BgmInfo[0];
		var blocker = Add<InputBlocker>("InputBlocker", root.transform);
		blocker.inputBlockerFence = new GameObject("InputBlockerFence");
		blocker.manager = Add<UIManager>("UIManager", root.transform);
		var resident = Add<ResidentModule>("ResidentModule", root.transform);
		resident.MaterialBank = resident.gameObject.AddComponent<MaterialBank>();
		Add<PushNotification>("PushNotification", root.transform);
		Add<PlayerData>("PlayerDataStrap", root.transform);
		return (loader, fade);
	}

	internal static GameObject Fader(Transform parent)
	{
		var fader = Add<Fader>("Fader", parent);
		fader.fadeSprite = Add<SimpleSprite>("FadeSprite", fader.transform);
		fader.fence = new GameObject("Fence");
		fader.fence.transform.parent = fader.transform;
		return fader.gameObject;
	}

	// A scene asked of SceneLoader is loaded only once FadeManager has faded out, and the new scene fades in.
	[Fact]
	public void SceneChangeWaitsForTheFadeOut()
	{
		TestPlayer.Start();
		var (loader, fade) = Residents();
		float alphaAtLoad = -1f;
		UnityPlayer.RegisterScene("StaffCredit", () => {
			alphaAtLoad = fade.fadeSprite.Color.a;
			Add<Camera>("Camera");
		});
		UnityPlayer.RunFrames(2);

		loader.RequestLoadLevel("StaffCredit", false, Tips.TipsType.None);
		Assert.True(fade.IsTransitioning);
		UnityPlayer.RunFrames(3);
		Assert.NotEqual("StaffCredit", Application.loadedLevelName);
		Assert.True(UnityPlayer.RunUntil(() => Application.loadedLevelName == "StaffCredit" && !loader.IsBusy));
		Assert.Equal(1f, alphaAtLoad);
		Assert.False(loader.RequestAccepted);

		// The loaded scene says it is ready: the fade comes off and the GUI camera is set for the mission-like scene.
		loader.RequestActiveLevel();
		Assert.True(UnityPlayer.RunUntil(() => fade.fadeSprite.Color.a == 0f && !fade.IsTransitioning));
		Assert.Equal(CameraClearFlags.Nothing, loader.cameraGUI.clearFlags);
		Assert.Equal(Vector3.zero, fade.fence.transform.localScale);
	}

	static UIPanel MenuPanel(MenuBase menu, List<string> shown, UIPanel panel = null)
	{
		panel = panel ?? Add<UIPanel>("Panel", menu.transform);
		foreach (string name in new[] { "Bring In Forward", "Dismiss Forward" })
			panel.GetTransition(name).AddTransitionEndDelegate(t => shown.Add(menu.name + ": " + t.name));
		return panel;
	}

	// A menu asked for through HomeMenuObserver is brought in by HomeMenuController; its back button asks for
	// the home menu (the news, InformationMenu), which is brought in as the asked menu is dismissed.
	[Fact]
	public void MenuOpensThroughTheObserverAndItsBackButtonClosesIt()
	{
		var server = ServerExchangeTests.StartServer();
		try
		{
			FirstScene.Boot(server);
			MessageCacheData.Clear();   // as at a start: the news status is asked of the server
			var shown = new List<string>();
			var gui = new GameObject("GUI");
			Launcher.Scenes.InformationMenuScene();
			var home = InformationMenu.Instance;
			home.transform.parent = gui.transform;
			MenuPanel(home, shown, home.panel);
			var sns = Add<SNSConnectMenu>("SNSConnectMenu", gui.transform);
			var snsPanel = MenuPanel(sns, shown);
			sns.checkButtonTwitter = Add<SNSConnectCheckButton>("Twitter", snsPanel.transform);
			new GameObject("CheckBoxBG").transform.parent = sns.checkButtonTwitter.transform;
			sns.checkButtonFacebook = Add<SNSConnectCheckButton>("Facebook", snsPanel.transform);
			new GameObject("CheckBoxBG").transform.parent = sns.checkButtonFacebook.transform;
			var back = Button("BackButton", snsPanel.transform, null, null);
			back.gameObject.AddComponent<Animation>();
			back.gameObject.AddComponent<BackButtonClick>().requestMenu = "Home";
			var controller = Add<HomeMenuController>("HomeMenuController");
			UnityPlayer.RunFrames(2);
			controller.AttachInputDelegate(HomeMenuController.MenuType.Home, "InformationMenu", "InformationMenu/Panel", true);
			controller.AttachInputDelegate(HomeMenuController.MenuType.SNSConnect, "SNSConnectMenu", "SNSConnectMenu/Panel", true);

			HomeMenuObserver.RequestMenu(HomeMenuController.MenuType.SNSConnect);
			Assert.True(UnityPlayer.RunUntil(() => shown.Count == 1));
			Assert.Equal(new[] { "SNSConnectMenu: Bring In Forward" }, shown);

			Tap(back);
			// the news menu shows the server's login bonus before it comes in
			DailyBonusDialog bonus = null;
			Assert.True(UnityPlayer.RunUntil(() => (bonus = Object.FindObjectOfType<DailyBonusDialog>()) != null && !bonus.panel.IsTransitioning));
			Tap(bonus.panel.transform.Find("OkButton").GetComponent<UIButton>());
			Assert.True(UnityPlayer.RunUntil(() => shown.Count == 3));
			Assert.Contains("SNSConnectMenu: Dismiss Forward", shown);
			Assert.Contains("InformationMenu: Bring In Forward", shown);
		}
		finally
		{
			server.Stop();
		}
	}

	internal static SpriteText Text(string name, Transform parent) { return Add<SpriteText>(name, parent); }

	internal static SimSprite Sprite(string name)
	{
		var sprite = Add<SimSprite>(name);
		sprite.states = new TextureAnim[0];
		return sprite;
	}

	// The small dialog of ModalDialogHolder as the scenes hold it: its panel, the OK / Yes-No / A-B-C button groups,
	// the text in a scroll list with its scroll bar, and the fader behind it.
	internal static ModalDialogS SmallDialog()
	{
		var dialog = Add<ModalDialogS>("ModalDialogS");
		dialog.panel = Add<UIPanel>("Panel", dialog.transform);
		Transform p = dialog.panel.transform;
		var ok = new GameObject("Ok"); ok.transform.parent = p;
		var yesNo = new GameObject("YesNo"); yesNo.transform.parent = p;
		var abc = new GameObject("ABC"); abc.transform.parent = p;
		dialog.buttonObj = new[] { ok, yesNo, abc };
		dialog.buttons = new[] {
			Button("OkButton", ok.transform, dialog, "OnYesButton"),
			Button("YesButton", yesNo.transform, dialog, "OnYesButton"),
			Button("NoButton", yesNo.transform, dialog, "OnNoButton"),
		};
		dialog.buttonText = Text("OkText", ok.transform);
		dialog.yesButtonText = Text("YesText", yesNo.transform);
		dialog.noButtonText = Text("NoText", yesNo.transform);
		dialog.buttonAText = Text("AText", abc.transform);
		dialog.buttonBText = Text("BText", abc.transform);
		dialog.buttonCText = Text("CText", abc.transform);
		dialog.scrollList = Add<UIScrollList>("ScrollList", p);
		dialog.scrollListObj = dialog.scrollList.gameObject;
		Text("TextArea", dialog.scrollList.transform);
		dialog.fader = Fader(dialog.transform);
		dialog.scrollBar = ScrollBar(dialog.transform);
		dialog.scrollBarParent = p;
		Add<ModalDialogHolder>("ModalDialogHolder").Small = dialog;
		return dialog;
	}

	internal static ScrollBar ScrollBar(Transform parent)
	{
		var bar = Add<ScrollBar>("ScrollBar", parent);
		bar.moveBar = new GameObject("MoveBar");
		bar.Bar = new[] { Sprite("BarTop"), Sprite("BarMiddle"), Sprite("BarBottom") };
		bar.Base = new[] { Sprite("BaseTop"), Sprite("BaseMiddle"), Sprite("BaseBottom") };
		return bar;
	}

	// ModalDialog.Small opens with the asked text and buttons and takes the back button while it is open; its
	// Yes button closes it and then runs the Yes callback (the No callback does not run).
	[Fact]
	public void SmallDialogRunsTheCallbackOfTheTappedButton()
	{
		TestPlayer.Start();
		StaticMessage.Init("ja");
		Residents();
		var dialog = SmallDialog();
		UnityPlayer.RunFrames(2);
		var calls = new List<string>();

		ModalDialog.Small.Open(new ModalDialog.ResponseParameter("Retry?", () => calls.Add("yes"), () => calls.Add("no")));
		Assert.True(dialog.IsOpen);
		Assert.Equal("Retry?", dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>().Text);
		Assert.False(dialog.buttonObj[0].activeSelf);
		Assert.True(dialog.buttonObj[1].activeSelf);
		Assert.True(UnityPlayer.RunUntil(() => !dialog.panel.IsTransitioning));

		Tap(dialog.buttons[1]);
		Assert.False(dialog.buttons[2].collider.enabled);
		Assert.Empty(calls);
		Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
		Assert.Equal(new[] { "yes" }, calls);
	}

	// A dialog asked for from another dialog's callback waits until that one has closed, then opens.
	[Fact]
	public void DialogOpenedFromACallbackOpensAfterTheFirstCloses()
	{
		TestPlayer.Start();
		StaticMessage.Init("ja");
		Residents();
		var dialog = SmallDialog();
		UnityPlayer.RunFrames(2);
		var text = dialog.scrollListObj.transform.Find("TextArea").GetComponent<SpriteText>();

		ModalDialog.Small.Open(new ModalDialog.ResponseParameter("First", () => {
			ModalDialog.Small.Open(new ModalDialog.ResponseParameter("Second"));
			Assert.Equal("First", text.Text);
		}));
		Assert.True(UnityPlayer.RunUntil(() => !dialog.panel.IsTransitioning));
		Tap(dialog.buttons[0]);
		Assert.True(UnityPlayer.RunUntil(() => text.Text == "Second" && dialog.IsOpen && !dialog.panel.IsTransitioning));
		Assert.True(dialog.buttonObj[0].activeSelf);
		Tap(dialog.buttons[0]);
		Assert.True(UnityPlayer.RunUntil(() => !dialog.IsOpen));
	}

	static OptionDialog Options()
	{
		var dialog = Add<OptionDialog>("OptionDialog");
		dialog.panel = Add<UIPanel>("Panel", dialog.transform);
		Transform p = dialog.panel.transform;
		dialog.fader = Fader(dialog.transform);
		dialog.bgmSlider = Add<UISlider>("BgmSlider", p);
		dialog.seSlider = Add<UISlider>("SeSlider", p);
		dialog.bgmOnButton = Button("BgmOn", p, dialog, "OnBgmOnButton");
		dialog.bgmOffButton = Button("BgmOff", p, dialog, "OnBgmOffButton");
		dialog.lilyOnButton = Button("LilyOn", p, dialog, "OnLilyOnButton");
		dialog.lilyOffButton = Button("LilyOff", p, dialog, "OnLilyOffButton");
		dialog.pushOnButton = Button("PushOn", p, dialog, "OnPushOnButton");
		dialog.pushOffButton = Button("PushOff", p, dialog, "OnPushOffButton");
		dialog.buttons = new[] { Button("CloseButton", p, dialog, "Close") };
		return dialog;
	}

	// The option dialog keeps what the player sets in PlayerPrefs: after a restart of the player the sound handler
	// takes the saved SE volume, and the dialog opens on the saved volume and the saved Lily setting.
	[Fact]
	public void OptionSettingsComeBackAfterARestart()
	{
		TestPlayer.Start();
		StaticMessage.Init("ja");
		Residents();
		var options = Options();
		UnityPlayer.RunFrames(2);

		GameObject.Find("OptionDialog").SendMessage("Open");
		Assert.Equal(SoundOptions.DefaultSeVolume, options.seSlider.Value);
		Assert.False(options.lilyOnButton.controlIsEnabled);
		options.seSlider.Value = 0.8f;
		Assert.Equal(0.8f, SeHandler.Instance.SeVolume);
		Tap(options.lilyOffButton);
		Tap(options.buttons[0]);
		Assert.True(UnityPlayer.RunUntil(() => !options.panel.IsTransitioning));

		UnityPlayer.Restart();
		Residents();
		options = Options();
		UnityPlayer.RunFrames(2);
		Assert.Equal(0.8f, SeHandler.Instance.SeVolume);
		GameObject.Find("OptionDialog").SendMessage("Open");
		Assert.Equal(0.8f, options.seSlider.Value);
		Assert.True(options.lilyOnButton.controlIsEnabled);
		Assert.False(options.lilyOffButton.controlIsEnabled);
		Tap(options.buttons[0]);
		Assert.True(UnityPlayer.RunUntil(() => !options.panel.IsTransitioning));
	}
}
