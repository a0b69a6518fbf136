// Stands in for the game's scene files on the start path (the first scene, Title, ResidentModule, Tips, ModalDialog,
// NewEntry, Tutorial, Home and its first menu, InformationMenu): each builder creates that scene's objects with the
// game's own components and the child objects and fields they look up, as a Unity scene load does: objects inactive
// while fields are set, then active; a prefab is an inactive object of its own, or, where the game does not activate
// its copies, an active one under an inactive holder.
using System;
using System.Collections.Generic;
using Dorbetor.PELRILIO.DragonFever.Client;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Launcher
{
	public static class Scenes
	{
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>
		{
			{ "Title", Title },
			{ "ResidentModule", ResidentModuleScene },
			{ "Tips", TipsScene },
			{ "ModalDialog", ModalDialogScene },
			{ "NewEntry", NewEntryScene },
			{ "Tutorial", TutorialScene },
			{ "Home", Home },
			{ "InformationMenu", InformationMenuScene },
			{ "MissionMenuAll", () => MenuRoots("MissionMenu", "MissionSelectMenu", "MissionFriendMenu", "MissionTeamSelectMenu", "MissionRaidMenu") },
			{ "MonsterMenuAll", () => MenuRoots("MonsterMenu", "MonsterTeamMenu", "MonsterSelloutMenu", "MonsterSynthesisMenu", "MonsterEvolveMenu", "MonsterBookMenu", "MonsterPvpMenu") },
			{ "SummonMenu", () => MenuRoots("SummonMenu", "SummonableList") },
		};

		public static void Register()
		{
			foreach (var b in builders) UnityPlayer.RegisterScene(b.Key, () => { b.Value(); built = b.Key; });
		}

		// ---- helpers: a root made inactive (activated when set up), children under it ----

		static GameObject Root(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		static GameObject Child(string name, Component parent) { return Child(name, parent.gameObject); }
		static GameObject Child(string name, GameObject parent)
		{
			var go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}

		static T Add<T>(string name, Component parent) where T : Component { return Child(name, parent).AddComponent<T>(); }
		static T Add<T>(string name, GameObject parent) where T : Component { return Child(name, parent).AddComponent<T>(); }

		static UIButton Button(string name, Component parent, MonoBehaviour target, string method)
		{
			var button = Add<UIButton>(name, parent);
			button.gameObject.AddComponent<BoxCollider>();
			button.scriptWithMethodToInvoke = target;
			button.methodToInvoke = method;
			return button;
		}

		// ---- the first scene: the managers that stay for the whole run ----

		public static void First()
		{
			var root = Root("Player");
			root.AddComponent<SceneLog>();
			Object.DontDestroyOnLoad(root);
			root.SetActive(true);

			// The managers are children of the Observer, which stays over scene loads; the store plugin calls back
			// NativeObserver on the object named "Observer".
			var observer = Root("Observer");
			observer.AddComponent<Observer>();
			observer.AddComponent<NativeObserver>();
			Add<SceneLoader>("SceneLoader", observer).cameraGUI = Add<Camera>("CameraGUI", observer);
			var fade = Add<FadeManager>("FadeManager", observer);
			fade.fadeSprite = Add<SimpleSprite>("FadeSprite", fade);
			fade.fence = Child("Fence", fade);
			var network = Add<NetworkManager>("NetworkManager", observer);
			network.connectionUtility = network.gameObject.AddComponent<ConnectionUtility>();
			Add<UnitySeHandler>("SeHandler", observer).control = new UnitySeHandler.Control[0];
			Add<UnityBgmHandler>("BGMHandler", observer).prefabs = new UnityBgmHandler.BgmInfo[0];
			Add<PushNotification>("PushNotification", observer);
			Add<CurrentMissionData>("CurrentMissionData", observer);
			Add<GameData>("GameDataStrap", observer);
			Add<PlayerData>("PlayerDataStrap", observer);
			Add<PlayHavenObserver>("PlayHavenObserver", observer);
			Add<ApplifierObserver>("ApplifierObserver", observer);
			Add<GuideImageManager>("GuideImageManager", observer);
			var blocker = Add<InputBlocker>("InputBlocker", observer);
			blocker.inputBlockerFence = Child("InputBlockerFence", blocker);
			blocker.manager = Add<UIManager>("UIManager", observer);
			observer.SetActive(true);
		}

		// ---- Title ----

		static void Title()
		{
			var root = Root("TitleMenu");
			var menu = root.AddComponent<TitleMenu>();
			menu.button = Button("StartButton", menu, menu, "OnStartButton");
			menu.button.gameObject.AddComponent<MeshRenderer>();
			menu.button.gameObject.AddComponent<Animation>();
			menu.progressBar = Add<UIProgressBar>("ProgressBar", menu);
			menu.progressText = Add<SpriteText>("ProgressText", menu);
			menu.gameIdText = Add<SpriteText>("GameIdText", menu);
			menu.versionText = new[] { Add<SpriteText>("VersionText", menu) };
			menu.checkingText = new[] { Add<SpriteText>("CheckingText", menu) };
			root.SetActive(true);
		}

		static void ResidentModuleScene()
		{
			var root = Root("ResidentModule");
			root.AddComponent<ResidentModule>().MaterialBank = root.AddComponent<MaterialBank>();
			root.SetActive(true);
		}

		static void TipsScene()
		{
			var root = Root("Tips");
			var tips = root.AddComponent<Tips>();
			tips.panel = Child("Panel", tips);
			tips.message = Add<SpriteText>("Message", tips.panel);
			tips.nowloading = Add<SimpleAtlasSprite>("NowLoading", tips.panel);
			tips.nowloading.states = new SimpleAtlasSprite.TextureAtlas[0];
			tips.hiddenParts = new GameObject[0];
			tips.optionalParts = new GameObject[0];
			root.SetActive(true);
		}

		public static void ModalDialogScene()
		{
			var root = Root("ModalDialog");
			root.AddComponent<DontDestroy>();
			var holder = root.AddComponent<ModalDialogHolder>();
			holder.Small = Dialog("ModalDialogS", root);
			holder.Error = Dialog("ModalDialogError", root);
			// The prefabs the dialogs copy: active objects under an inactive holder, so that only their copies start, and
			// resident with the dialogs. The box-full dialog shows the shop's box price and leads to the shop, synthesis
			// or sell-out; the attribute help has an OK.
			var prefabs = Child("Prefabs", root);
			prefabs.SetActive(false);
			var shells = new[] { Child("MissionClear01", prefabs), Child("MissionClear02", prefabs), Child("MissionClear03", prefabs) };
			holder.Bonus = BonusDialog("ModalDialogBonus", root, shells);
			holder.SNS = SnsDialog("ModalDialogSNS", root, prefabs);
			holder.dailyBonusPrefab = DailyBonus(prefabs, shells);
			var boxFull = BetterDialog<MonsterBoxFull>("MonsterBoxFull", prefabs);
			boxFull.price = Add<SpriteText>("Price", boxFull.panel);
			boxFull.quantity = Add<SpriteText>("Quantity", boxFull.panel);
			Button("ExpandButton", boxFull.panel, boxFull, "OnExpandButton");
			Button("FuseButton", boxFull.panel, boxFull, "OnFuseButton");
			Button("SellButton", boxFull.panel, boxFull, "OnSellButton");
			holder.monsterBoxFullPrefab = boxFull.gameObject;
			var attributeHelp = BetterDialog<AttributeHelpPage>("AttributeHelpPage", prefabs);
			Button("OkButton", attributeHelp.panel, attributeHelp, "OnOkButton");
			holder.attributeHelpPagePrefab = attributeHelp.gameObject;
			root.SetActive(true);
		}

		static void NewEntryScene()
		{
			var root = Root("NewEntry");
			var entry = root.AddComponent<NewEntry>();
			entry.panel = Add<UIPanel>("Panel", entry);
			entry.textField = Add<UITextField>("NameField", entry.panel);
			entry.textField.gameObject.AddComponent<BoxCollider>();
			entry.textField.maxLength = 10;		// a name of 2 to maxLength characters is taken
			entry.entryName = entry.textField.spriteText = Add<SpriteText>("Text", entry.textField);
			Button("OkButton", entry.panel, entry, "OnButton");
			root.SetActive(true);
		}

		// The tutorial's talk scene (a message, the present panel with the monster before and after evolving) and the
		// button over the screen that moves the talk on.
		static void TutorialScene()
		{
			var root = Root("Tutorial");
			var tutorial = root.AddComponent<Tutorial>();
			tutorial.scenes = new[] { Talk(tutorial).gameObject };
			tutorial.button = Button("Button", tutorial, tutorial, "OnButton").gameObject;
			root.SetActive(true);
		}

		/// <summary>The tutorial's talk scene: a message, and the present panel with the monster before and after evolving.</summary>
		public static TutorialSceneTalk Talk(Tutorial tutorial)
		{
			var talk = Add<TutorialSceneTalk>("Talk", tutorial);
			talk.message = Add<SpriteText>("Message", talk);
			talk.messageSendPanel = Add<UIPanel>("MessageSendPanel", talk);
			talk.presentPanel = Add<UIPanel>("PresentPanel", talk);
			talk.monsterPanel = Add<UIPanel>("MonsterPanel", talk.presentPanel);
			talk.monsterAfterPanel = Add<UIPanel>("MonsterAfterPanel", talk.presentPanel);
			talk.presentMonster = MonsterImage("Monster", talk.monsterPanel);
			talk.presentMonsterAfter = MonsterImage("MonsterAfter", talk.monsterAfterPanel);
			talk.Background = Child("Background", talk);
			return talk;
		}

		public static TutorialMonsterImage MonsterImage(string name, Component parent)
		{
			var image = Add<TutorialMonsterImage>(name, parent);
			image.monsterImage = Add<SimpleSprite>("Image", image);
			image.monsterImage.gameObject.AddComponent<MeshRenderer>();
			return image;
		}

		// Home: HomeMenu loads the menu scenes and moves their roots under GUI; HomeMenuController takes the taps on the
		// menu bar's buttons and opens a menu by asking its root.
		static void Home()
		{
			var gui = Root("GUI");
			var bar = Child("MenuBar", gui);
			foreach (string name in new[] { "HomeButton", "MissionButton", "MonsterButton", "GachaButton", "ShopButton", "FriendButton" })
				Button(name, bar.transform, null, null);
			// The event pages' web view (the news menu's ranking event and the pick-up banners open it): its panel, the
			// footer with the close button, and the camera whose size places the footer.
			Add<Camera>("CameraFader", gui);
			var web = Add<EventWebView>("EventWebView", gui);
			web.panel = Add<UIPanel>("Panel", web);
			web.footer = Sprite("Footer", web.panel);
			web.buttonAnimation = Button("CloseButton", web.footer, web, "PlayAnimationOnClose").gameObject.AddComponent<Animation>();
			var controller = Root("HomeMenuController");
			var home = Root("HomeMenu");
			home.AddComponent<HomeMenu>().homeMenuController = controller.AddComponent<HomeMenuController>();
			foreach (GameObject go in new[] { gui, controller, home }) go.SetActive(true);
		}

		// A menu scene's roots, each with the panel HomeMenuController brings in. The menus' own components are not
		// built here: asked to open, such a root has no receiver.
		static void MenuRoots(params string[] names)
		{
			foreach (string name in names) Child("Panel", new GameObject(name)).AddComponent<UIPanel>();
		}

		// Home's first menu, the news: its panel with the scroll list, the ticker and the scroll bar (both moved under
		// the panel when it starts), the banners it pools (one for each of its BannerType entries, in that order), the
		// news and pick-up image banner prefabs it makes ten of each from, and the auto-scrolling image banner. The
		// scene's other menus are plain roots.
		public static void InformationMenuScene()
		{
			var root = Root("InformationMenu");
			var menu = root.AddComponent<InformationMenu>();
			menu.panel = Add<UIPanel>("Panel", menu);
			menu.scrollList = Add<UIScrollList>("ScrollList", menu.panel);
			menu.tickerMessage = Add<TickerMessage>("TickerMessage", menu);
			menu.tickerMessage.message = Add<SpriteText>("Message", menu.tickerMessage);
			menu.scrollBar = ScrollBar(menu);
			var banners = Child("Banners", root);
			menu.bannerList = Array.ConvertAll(new[] { "Lesson", "Present", "Friend", "Quiz", "Information", "Gacha", "FriendGreeting",
				"Gift", "BeginnerPack", "RankingEvent", "MoreGames", "Applifier", "PvpResults" }, name => Banner<BannerBase>(Child(name + "Banner", banners)).gameObject);
			Add<SpriteText>("Progress", menu.bannerList[0]);		// the lesson banner's second text: lessons cleared of all
			var news = Banner<BannerNews>(Root("BannerNews"));
			news.iconObj = Sprite("Icon", news);
			menu.newsBanner = news.gameObject;
			menu.pickupImage = Banner<BannerImage>(Root("BannerImage")).gameObject;
			menu.pickupImage.GetComponent<BannerImage>().bannerImage = Add<SimpleSprite>("Image", menu.pickupImage);
			menu.autoImage = Child("AutoImage", root);
			var auto = menu.autoImage.AddComponent<BannerAutoImage>();
			auto.button = Add<UIButton3D>("Button", auto);
			auto.image = Add<SimpleSprite>("Image", auto);
			root.SetActive(true);
			MenuRoots("LessonMenu", "FriendGreetingShortcutMenu", "PresentBoxMenu");
		}

		// A banner of the news list: a list item with its button and title.
		static T Banner<T>(GameObject item) where T : BannerBase
		{
			item.AddComponent<UIListItemContainer>();
			var banner = item.AddComponent<T>();
			banner.button = Button("Button", banner, null, null);
			banner.title = Add<SpriteText>("Title", banner);
			return banner;
		}

		// The small dialog: its panel, the OK and Yes/No button groups, the text in a scroll list with its scroll bar,
		// and the fader behind it.
		static ModalDialogS Dialog(string name, GameObject parent)
		{
			var dialog = Add<ModalDialogS>(name, parent);
			dialog.panel = Add<UIPanel>("Panel", dialog);
			var ok = Child("Ok", dialog.panel);
			var yesNo = Child("YesNo", dialog.panel);
			dialog.buttonObj = new[] { ok, yesNo };
			dialog.buttons = new[] {
				Button("OkButton", ok.transform, dialog, "OnYesButton"),
				Button("YesButton", yesNo.transform, dialog, "OnYesButton"),
				Button("NoButton", yesNo.transform, dialog, "OnNoButton"),
			};
			dialog.buttonText = Add<SpriteText>("OkText", ok);
			dialog.yesButtonText = Add<SpriteText>("YesText", yesNo);
			dialog.noButtonText = Add<SpriteText>("NoText", yesNo);
			dialog.scrollList = Add<UIScrollList>("ScrollList", dialog.panel);
			dialog.scrollListObj = dialog.scrollList.gameObject;
			Add<SpriteText>("TextArea", dialog.scrollList);
			dialog.fader = Fader(dialog);
			dialog.scrollBar = ScrollBar(dialog);
			dialog.scrollBarParent = dialog.panel.transform;
			return dialog;
		}

		// The login and lesson bonus dialog: as the small one with the OK button only, the parts its scroll bar's copy
		// goes under, the momentum and lesson bonus images, and the fireworks for a lesson bonus.
		static ModalDialogBonus BonusDialog(string name, GameObject parent, GameObject[] shells)
		{
			var dialog = Add<ModalDialogBonus>(name, parent);
			dialog.panel = Add<UIPanel>("Panel", dialog);
			Child("ModalDialogL_Parts", dialog.panel);
			var ok = Child("Ok", dialog.panel);
			var yesNo = Child("YesNo", dialog.panel);
			dialog.buttonObj = new[] { ok, yesNo };
			dialog.buttons = new[] { Button("OkButton", ok.transform, dialog, "OnYesButton") };
			dialog.buttonText = Add<SpriteText>("OkText", ok);
			dialog.yesButtonText = Add<SpriteText>("YesText", yesNo);
			dialog.noButtonText = Add<SpriteText>("NoText", yesNo);
			dialog.imageObj = new[] { Sprite("Momentum", dialog.panel), Sprite("Lesson", dialog.panel) };
			dialog.scrollList = Add<UIScrollList>("ScrollList", dialog.panel);
			dialog.scrollListObj = dialog.scrollList.gameObject;
			Add<SpriteText>("TextArea", dialog.scrollList);
			dialog.fader = Fader(dialog);
			dialog.scrollBar = ScrollBar(dialog);
			dialog.fireworks = Fireworks(dialog, shells);
			return dialog;
		}

		// The news and notice dialog: as the small one with a title, and the web link and SNS post window it copies
		// into its list.
		static ModalDialogSNS SnsDialog(string name, GameObject parent, GameObject prefabs)
		{
			var dialog = Add<ModalDialogSNS>(name, parent);
			dialog.panel = Add<UIPanel>("Panel", dialog);
			dialog.titleText = Add<SpriteText>("Title", dialog.panel);
			var ok = Child("Ok", dialog.panel);
			var yesNo = Child("YesNo", dialog.panel);
			dialog.buttonObj = new[] { ok, yesNo };
			dialog.buttons = new[] {
				Button("OkButton", ok.transform, dialog, "OnYesButton"),
				Button("YesButton", yesNo.transform, dialog, "OnYesButton"),
				Button("NoButton", yesNo.transform, dialog, "OnNoButton"),
			};
			dialog.buttonText = Add<SpriteText>("OkText", ok);
			dialog.yesButtonText = Add<SpriteText>("YesText", yesNo);
			dialog.noButtonText = Add<SpriteText>("NoText", yesNo);
			dialog.scrollList = Add<UIScrollList>("ScrollList", dialog.panel);
			dialog.scrollListObj = dialog.scrollList.gameObject;
			Add<SpriteText>("TextArea", dialog.scrollList);
			dialog.fader = Fader(dialog);
			dialog.scrollBar = ScrollBar(dialog);
			dialog.scrollBarParent = dialog.panel.transform;
			var link = Add<SNSWebLink>("WebLink", prefabs);
			link.gameObject.AddComponent<UIListItemContainer>();
			link.button = Button("Button", link, null, null);
			link.linkText = Add<SpriteText>("Text", link);
			dialog.webLinkPrefab = link.gameObject;
			// The post window: the Twitter and Facebook buttons with the faders over them, and the dialogs it copies to
			// confirm a post and to sign in.
			var window = Add<SNSPostWindow>("SNSPostWindow", prefabs);
			window.gameObject.AddComponent<UIListItemContainer>();
			Button("TwitterButton", window, window, "OnPostTwitter");
			Button("FacebookButton", window, window, "OnPostFacebook");
			window.faderTw = Child("FaderTwitter", window);
			window.faderFb = Child("FaderFacebook", window);
			var confirm = Add<SNSPostConfirmDialog>("SNSPostConfirmDialog", prefabs);
			confirm.panel = Add<UIPanel>("Panel", confirm);
			confirm.fader = Fader(confirm).GetComponent<Fader>();
			confirm.postText = Add<UITextField>("PostText", confirm.panel);
			Button("PostButton", confirm.panel, confirm, "OnPost");
			Button("CloseButton", confirm.panel, confirm, "OnClose");
			window.snsPostConfirmDialogPrefab = confirm;
			var signIn = Add<SNSWebViewDialog>("SNSWebViewDialog", prefabs);
			signIn.panel = Add<UIPanel>("Panel", signIn);
			signIn.fader = Fader(signIn).GetComponent<Fader>();
			window.snsWebViewDialogPrefab = signIn;
			dialog.snsPostWindowPrefab = window;
			return dialog;
		}

		// The daily login bonus dialog: today's prizes, the grid the next days' slots are copied into, the big bonus'
		// image and fireworks, and its OK.
		static GameObject DailyBonus(GameObject prefabs, GameObject[] shells)
		{
			var dialog = BetterDialog<DailyBonusDialog>("DailyBonusDialog", prefabs);
			dialog.bonusSprite = Sprite("Bonus", dialog.panel);
			dialog.prizeText = Add<SpriteText>("PrizeText", dialog.panel);
			Child("Grid", dialog.panel);
			var day = Add<DailyBonusDay>("DailyBonusDay", prefabs);
			day.text = Add<SpriteText>("Text", day);
			dialog.prizeSlotPrefab = day.gameObject;
			dialog.fireworks = Fireworks(dialog, shells);
			Button("OkButton", dialog.panel, dialog, "OnOkButton");
			return dialog.gameObject;
		}

		// A dialog made from a prefab: its panel and the fader behind it.
		static T BetterDialog<T>(string name, GameObject parent) where T : BetterDialog
		{
			var dialog = Add<T>(name, parent);
			dialog.panel = Add<UIPanel>("Panel", dialog);
			dialog.fader = Fader(dialog);
			return dialog;
		}

		// Fireworks: each shot copies the three blank shells.
		static EffectFireworks Fireworks(Component parent, GameObject[] shells)
		{
			var fireworks = Add<EffectFireworks>("Fireworks", parent);
			fireworks.missionclear01 = shells[0];
			fireworks.missionclear02 = shells[1];
			fireworks.missionclear03 = shells[2];
			return fireworks;
		}

		static GameObject Fader(Component parent)
		{
			var fader = Add<Fader>("Fader", parent);
			fader.fadeSprite = Add<SimpleSprite>("FadeSprite", fader);
			fader.fence = Child("Fence", fader);
			return fader.gameObject;
		}

		static ScrollBar ScrollBar(Component parent)
		{
			var bar = Add<ScrollBar>("ScrollBar", parent);
			bar.moveBar = Child("MoveBar", bar);
			bar.Bar = new[] { Sprite("BarTop", bar), Sprite("BarMiddle", bar), Sprite("BarBottom", bar) };
			bar.Base = new[] { Sprite("BaseTop", bar), Sprite("BaseMiddle", bar), Sprite("BaseBottom", bar) };
			return bar;
		}

		static SimSprite Sprite(string name, Component parent)
		{
			var sprite = Add<SimSprite>(name, parent);
			sprite.states = new TextureAnim[0];
			return sprite;
		}

		static string built;

		/// <summary>Prints each scene load: its name, and 'empty' where no builder made it.</summary>
		class SceneLog : MonoBehaviour
		{
			void OnLevelWasLoaded(int level)
			{
				bool additive = level != Application.loadedLevel;
				string name = built ?? (additive ? "#" + level : Application.loadedLevelName);
				Console.WriteLine("scene " + name + (additive ? " (additive)" : "") + (built == null ? " empty" : ""));
				built = null;
			}
		}
	}
}
