/*
 * Sets up the extra menus of the home scene (friend, help, gacha, party mission and others). A
 * table maps each supported MenuType to a pair of setup actions: one appends scene and root names
 * to the inherited sceneName and sceneRootName lists, and the other attaches input delegates to a
 * HomeMenuController. Awake runs the first action for SceneLoader's RequestExtraMenu.
 * CallbackAfterSetupGUI later adds the common scene-change wiring, runs the second action for the
 * same key, refreshes player status from the server and opens RequestExtraInitialMenu. Button
 * handlers and the common delegates leave this scene by storing a target menu and reloading the
 * Home level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// ホームメニュー
/// </summary>
public class HomeExtraMenu : HomeMenuBase
{
    // =========================
    //   Field
    // =========================
    public HomeMenuController homeMenuController;

    /// <summary>
    /// Maps each extra menu type to its setup pair. It is filled once in Awake, and only types
    /// present here get scenes or input. Dictionary.Add throws on a repeated key, so each type must
    /// appear only once.
    /// </summary>
    Dictionary<HomeMenuController.MenuType, FuncTable> Functions;

    // =========================
    //   MonoBehaviour
    // =========================
    void Awake()
    {
        Functions = new Dictionary<HomeMenuController.MenuType, FuncTable>();
        Functions.Add(HomeMenuController.MenuType.Friend, new FuncTable(SetupFriendMenu, SetupFriendInput));
        Functions.Add(HomeMenuController.MenuType.HelpTips, new FuncTable(SetupHelpMenu, SetupHelpInput));
        Functions.Add(HomeMenuController.MenuType.SNSConnect, new FuncTable(SetupSNSMenu, SetupSNSInput));
        Functions.Add(HomeMenuController.MenuType.DataMigration, new FuncTable(SetupDataMigrationMenu, SetupDataMigrationInput));
        Functions.Add(HomeMenuController.MenuType.Lesson, new FuncTable(SetupLessonMenu, SetupLessonInput));
        Functions.Add(HomeMenuController.MenuType.Quiz, new FuncTable(SetupQuizMenu, SetupQuizInput));
        Functions.Add(HomeMenuController.MenuType.Gift, new FuncTable(SetupGiftMenu, SetupGiftInput));
        Functions.Add(HomeMenuController.MenuType.GachaMiracle, new FuncTable(SetupGachaMiracleMenu, SetupGachaMiracleInput));
        Functions.Add(HomeMenuController.MenuType.GachaMagical, new FuncTable(SetupGachaMagicalMenu, SetupGachaMagicalInput));
        Functions.Add(HomeMenuController.MenuType.HatsutomoCampaign, new FuncTable(SetupHatsutomoCampaignMenu, SetupHatsutomoCampaignInput));
        Functions.Add(HomeMenuController.MenuType.PartyMission, new FuncTable(SetupPartyMissionMenu, SetupPartyMissionInput));

        // Only the requested menu's names are appended. For a type not in the table nothing is
        // added here, and CallbackAfterSetupGUI then skips all input wiring, including the common
        // delegates.
        HomeMenuController.MenuType requestMenu = SceneLoader.Instance.RequestExtraMenu;
        if (Functions.ContainsKey(requestMenu))
        {
            Functions[requestMenu].SetupMenu();
        }
    }

    /// <summary>
    /// Hands the work to a coroutine because it must wait for the server round trip.
    /// </summary>
    public override void CallbackAfterSetupGUI()
    {
        StartCoroutine(CallbackAfterSetupGUIInternal());
    }
    IEnumerator CallbackAfterSetupGUIInternal()
    {
        // Input wiring needs the controller. Without it, the server refresh and the opening of the
        // initial menu still run.
        if (homeMenuController != null)
        {
            // RequestExtraMenu is read again, so the key matches the one used in Awake as long as
            // SceneLoader has not changed it in between.
            HomeMenuController.MenuType requestMenu = SceneLoader.Instance.RequestExtraMenu;
            if (Functions.ContainsKey(requestMenu))
            {
                SetupCommonInput(homeMenuController);

                Functions[requestMenu].SetupInput(homeMenuController);
            }
        }

        SceneLoader.Instance.RequestActiveLevel();

        // Server送信前の処理
        MessageCacheData.Clear();
        AddMessageRequest();

        // Sends the queued status request and waits for the reply before any of the following
        // steps run.
        yield return StartCoroutine(ServerConnection.PostRequest());

        // 中断
        if (SceneLoader.Instance.RequestAccepted)
        {
            yield break;
        }

        // Reached only when no load was accepted during the post: it adds the asset cache manager,
        // starts the BGM and opens the extra menu stored in RequestExtraInitialMenu.
        GameObjectUtility.CreateWithComponent<AssetCacheManager>(gameObject);

        SoundUtility.PlayBgm(10);

        HomeMenuObserver.RequestMenu(SceneLoader.Instance.RequestExtraInitialMenu);
    }

    /// <summary>
    /// Queues the all-status request that the post in CallbackAfterSetupGUIInternal sends.
    /// </summary>
    void AddMessageRequest()
    {
        PlayerUpdater.AddRequestAllStatus();
    }

    void OnHomeButton()
    {
        OnConfirm(HomeMenuController.MenuType.Home);
    }

    /// <summary>
    /// Unlike the other buttons, the party mission branch calls RequestLoadLevel directly and so
    /// skips OnConfirm's retry and busy checks.
    /// </summary>
    void OnMissionButton()
    {
        // パーティミッション中
        if (MessageCacheData.IsPlayPartyMission)
        {
            // パーティミッション中は専用メニューを表示
            SceneLoader.Instance.RequestLoadLevel(HomeMenuController.MenuType.PartyMission, 13);
        }
        else
        {
            OnConfirm(HomeMenuController.MenuType.Mission);
        }
    }

    void OnMonsterButton()
    {
        OnConfirm(HomeMenuController.MenuType.Monster);
    }

    void OnGachaButton()
    {
        OnConfirm(HomeMenuController.MenuType.Gacha);
    }

    void OnShopButton()
    {
        OnConfirm(HomeMenuController.MenuType.Shop);
    }

    /// <summary>
    /// Stores SceneChange, not Friend, as the initial menu for the Home level.
    /// </summary>
    void OnFriendButton()
    {
        OnConfirm(HomeMenuController.MenuType.SceneChange);
    }

    /// <summary>
    /// Shared exit for the buttons. Presses are ignored while a server retry is running or while
    /// the base reports IsBusy. Otherwise the chosen menu is stored in RequestInitialMenu and the
    /// Home level is requested with the same arguments the common delegates use.
    /// </summary>
    void OnConfirm(HomeMenuController.MenuType menu)
    {
        if (ServerConnection.IsRetrying || IsBusy)
        {
            return;
        }
        SceneLoader.Instance.RequestInitialMenu = menu;
        SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
    }

    




    /// <summary>
    /// Attaches delegates for Home, Mission, Shop and Gacha on the SceneChangeMenu root, each doing
    /// what OnConfirm does for its type but without the retry and busy checks. SceneChange itself
    /// is attached with no delegate.
    /// </summary>
    void SetupCommonInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.Home, "SceneChangeMenu", "SceneChangeMenu/Panel", true, delegate (HomeMenuController.MenuInfo obj)
        {
            SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Home;
            SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
        });
        controller.AttachInputDelegate(HomeMenuController.MenuType.Mission, "SceneChangeMenu", "SceneChangeMenu/Panel", true, delegate (HomeMenuController.MenuInfo obj)
        {
            SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Mission;
            SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
        });
        controller.AttachInputDelegate(HomeMenuController.MenuType.Shop, "SceneChangeMenu", "SceneChangeMenu/Panel", true, delegate (HomeMenuController.MenuInfo obj)
        {
            SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Shop;
            SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
        });
        controller.AttachInputDelegate(HomeMenuController.MenuType.Gacha, "SceneChangeMenu", "SceneChangeMenu/Panel", true, delegate (HomeMenuController.MenuInfo obj)
        {
            SceneLoader.Instance.RequestInitialMenu = HomeMenuController.MenuType.Gacha;
            SceneLoader.Instance.RequestLoadLevel("Home", true, 6, true);
        });
        controller.AttachInputDelegate(HomeMenuController.MenuType.SceneChange, "SceneChangeMenu", "SceneChangeMenu/Panel", true);
    }


















    /// <summary>
    /// Each SetupXMenu method appends its scene names and root object names to the inherited lists.
    /// Its SetupXInput passes the same root names to AttachInputDelegate, with "/Panel" appended
    /// for the panel path. Friend loads one scene, FriendMenuAll, that holds six roots.
    /// </summary>
    void SetupFriendMenu()
    {
        string[] anotherSceneNames = new string[] { "FriendMenuAll" };
        string[] anotherRootNames = new string[] { "FriendMenu", "FriendHatsutomoMenu", "FriendSearchMenu", "FriendGreetingSendMenu", "FriendGreetingSendAllMenu", "FriendGreetingReceiveMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    /// <summary>
    /// Attaches one delegate for each root added by SetupFriendMenu, each under its own menu type.
    /// </summary>
    void SetupFriendInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.Friend, "FriendMenu", "FriendMenu/Panel", true);
        controller.AttachInputDelegate(HomeMenuController.MenuType.FriendHatsutomo, "FriendHatsutomoMenu", "FriendHatsutomoMenu/Panel", true);
        controller.AttachInputDelegate(HomeMenuController.MenuType.FriendSearch, "FriendSearchMenu", "FriendSearchMenu/Panel", true);
        controller.AttachInputDelegate(HomeMenuController.MenuType.FriendGreetingSend, "FriendGreetingSendMenu", "FriendGreetingSendMenu/Panel", true);
        controller.AttachInputDelegate(HomeMenuController.MenuType.FriendGreetingSendAll, "FriendGreetingSendAllMenu", "FriendGreetingSendAllMenu/Panel", true);
        controller.AttachInputDelegate(HomeMenuController.MenuType.FriendGreetingReceive, "FriendGreetingReceiveMenu", "FriendGreetingReceiveMenu/Panel", true);
    }

    void SetupHelpMenu()
    {
        string[] anotherSceneNames = new string[] { "HelpMenu" };
        string[] anotherRootNames = new string[] { "HelpMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupHelpInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.HelpTips, "HelpMenu", "HelpMenu/Panel", true);
    }

    void SetupSNSMenu()
    {
        string[] anotherSceneNames = new string[] { "SNSConnectMenu" };
        string[] anotherRootNames = new string[] { "SNSConnectMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupSNSInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.SNSConnect, "SNSConnectMenu", "SNSConnectMenu/Panel", true);
    }

    void SetupDataMigrationMenu()
    {
        string[] anotherSceneNames = new string[] { "DataMigrationMenu" };
        string[] anotherRootNames = new string[] { "DataMigrationMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupDataMigrationInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.DataMigration, "DataMigrationMenu", "DataMigrationMenu/Panel", true);
    }

    void SetupQuizMenu()
    {
        string[] anotherSceneNames = new string[] { "QuizMenu" };
        string[] anotherRootNames = new string[] { "QuizMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupQuizInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.Quiz, "QuizMenu", "QuizMenu/Panel", true);
    }

    void SetupLessonMenu()
    {
        string[] anotherSceneNames = new string[] { "LessonMenu" };
        string[] anotherRootNames = new string[] { "LessonMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupLessonInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.Lesson, "LessonMenu", "LessonMenu/Panel", true);
    }

    void SetupGiftMenu()
    {
        string[] anotherSceneNames = new string[] { "GiftMenu" };
        string[] anotherRootNames = new string[] { "GiftMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupGiftInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.Gift, "GiftMenu", "GiftMenu/Panel", true);
    }

    void SetupGachaMiracleMenu()
    {
        string[] anotherSceneNames = new string[] { "GachaMiracleMenu" };
        string[] anotherRootNames = new string[] { "GachaMiracleMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupGachaMiracleInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.GachaMiracle, "GachaMiracleMenu", "GachaMiracleMenu/Panel", true);
    }

    /// <summary>
    /// Adds one scene with two roots, so SetupGachaMagicalInput attaches two menu types.
    /// </summary>
    void SetupGachaMagicalMenu()
    {
        string[] anotherSceneNames = new string[] { "GachaMagicalMenu" };
        string[] anotherRootNames = new string[] { "GachaMagicalMenu", "GachaMonsterListMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupGachaMagicalInput(HomeMenuController controller)
    {
        // Passes false as the fourth argument, where every other menu in this class passes true.
        controller.AttachInputDelegate(HomeMenuController.MenuType.GachaMagical, "GachaMagicalMenu", "GachaMagicalMenu/Panel", false);
        controller.AttachInputDelegate(HomeMenuController.MenuType.GachaMonsterList, "GachaMonsterListMenu", "GachaMonsterListMenu/Panel", false);
    }

    void SetupHatsutomoCampaignMenu()
    {
        string[] anotherSceneNames = new string[] { "HatsutomoCampaignMenu" };
        string[] anotherRootNames = new string[] { "HatsutomoCampaignMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupHatsutomoCampaignInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.HatsutomoCampaign, "HatsutomoCampaignMenu", "HatsutomoCampaignMenu/Panel", true);
    }

    /// <summary>
    /// Adds one scene with two roots; SetupPartyMissionInput attaches a menu type to each.
    /// </summary>
    void SetupPartyMissionMenu()
    {
        string[] anotherSceneNames = new string[] { "PartyMissionMenu" };
        string[] anotherRootNames = new string[] { "PartyMissionMenu", "MissionTeamSelectMenu" };

        sceneName.AddRange(anotherSceneNames);
        sceneRootName.AddRange(anotherRootNames);
    }
    void SetupPartyMissionInput(HomeMenuController controller)
    {
        controller.AttachInputDelegate(HomeMenuController.MenuType.PartyMission, "PartyMissionMenu", "PartyMissionMenu/Panel", true);
        controller.AttachInputDelegate(HomeMenuController.MenuType.MissionTeamSelect, "MissionTeamSelectMenu", "MissionTeamSelectMenu/Panel", true);
    }




    /// <summary>
    /// Pairs a menu's scene-list setup, which runs in Awake, with its input setup, which runs after
    /// the GUI is ready. Private setters keep both fixed after construction.
    /// </summary>
    private class FuncTable
    {
        public FuncTable(System.Action menu, System.Action<HomeMenuController> input)
        {
            SetupMenu = menu;
            SetupInput = input;
        }

        public System.Action SetupMenu { get; private set; }
        public System.Action<HomeMenuController> SetupInput { get; private set; }
    }
}
