/*
 * Switches the home screen between menus. Menus are registered as MenuInfo records keyed by
 * MenuType, and some are also attached to scene buttons. A tap or an outside request starts a
 * coroutine. If the type has no record yet, the coroutine loads the menu's scene first. It then
 * asks the open menu object to close through SendMessage, and opens the next menu from the close
 * callback. activeMenuType, activeMenuName and statusPanelDisplayed record which panel and status
 * bar are showing, and the panel helpers keep them in step with the actual UIPanel transitions.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HomeMenuController : MonoBehaviour, BackButtonHandler
{
    /// <summary>
    /// The status bar is looked up under the GUI object like any menu panel, and each menu's
    /// statusDisplayed flag decides whether it is shown.
    /// </summary>
    private const string statusPanelName = "StatusPanel";

    public enum MenuType
    {
        Home, 
        Mission,
        Monster,
        Shop,
        Gacha,
        Friend,
        MissionSelect,
        MissionFriend,
        MissionTeamSelect,
        MissionRaid,
        MissionRaidDetail,
        MonsterTeam,
        MonsterSupport,
        MonsterBook,
        MonsterSellout,
        MonsterSynthesis,
        MonsterEvolve,
        MonsterPvp,
        FriendHatsutomo,
        FriendSearch,
        FriendGreetingSend,
        FriendGreetingSendAll,
        FriendGreetingReceive,
        HelpTips, 
        SNSConnect,
        PresentBox,
        Quiz,
        Lesson,
        DataMigration,
        Gift,
        SceneChange,
        SummonableList,
        GachaMiracle,
        GachaMagical,
        GachaPanel,
        GachaMonsterList,
        HatsutomoCampaign,
        PartyMission,
        FriendGreetingShortcut,

        /// <summary>
        /// Means no menu is open: it is the starting value, HideMenuPanel resets to it, and
        /// RequestMenuOpenInside then opens the target without closing anything.
        /// </summary>
        Disable,
    }

    public enum Result
    {
        Ok,
        Error,
    }

    /// <summary>
    /// Carried inside ResponseParameter so the closing menu can report back; RequestMenuOpenInside
    /// opens nextMenu for both Ok and Error.
    /// </summary>
    public delegate void ResponseCallback(
        Result result, 
        MenuType nextMenu);

    public class ResponseParameter
    {
        public ResponseCallback Callback { get; set; }
        public MenuType NextMenu { get; set; }
    }    

    /// <summary>
    /// menuObj is resolved with GameObject.Find at registration, so it stays null if the menu
    /// object was not in the scene at that moment.
    /// </summary>
    public class MenuInfo
    {
        public MenuType menuType { get; private set; }
        public string buttonName { get; private set; }
        public string menuName { get; private set; }
        public string panelName { get; private set; }
        public bool statusDisplayed { get; private set; }
        public GameObject menuObj { get; private set; }
        public System.Action<MenuInfo> openCallback { get; private set; }

        public MenuInfo(
            MenuType type,
            string button,
            string menu,
            string panel,
            bool statusOn,
            GameObject obj,
            System.Action<MenuInfo> callback)
        {
            menuType = type;
            buttonName = button;
            menuName = menu;
            panelName = panel;
            statusDisplayed = statusOn;
            menuObj = obj;
            openCallback = callback;
        }
    }

    GameObject guiObj;
    /// <summary>
    /// activeMenuName holds the panel name, not menuName, because SwitchMenuPanel stores
    /// menuInfo.panelName; GetActiveMenuObject and DismissPanel look panels up by it.
    /// </summary>
    MenuType activeMenuType = MenuType.Disable;
    string activeMenuName = string.Empty;
    /// <summary>
    /// Starts true, so the first menu with statusDisplayed false dismisses the status panel, while
    /// one with true leaves it alone.
    /// </summary>
    bool statusPanelDisplayed = true;
    
    /// <summary>
    /// The AttachInputDelegate overloads use Add, so registering the same MenuType twice throws
    /// ArgumentException; AddShortcutButtonDelegate never writes here.
    /// </summary>
    Dictionary<MenuType, MenuInfo> buttonDictionary = new Dictionary<MenuType, MenuInfo>();
    
    void Start()
    {
        guiObj = GameObject.Find("GUI");
        
        // Pushing this controller as a handler is what routes back-button presses to OnBackButton.
        ResidentModule.Instance.PushHandler(this);
    }

    public void OnBackButton() 
    {
        // Back goes first to a BackButtonClick anywhere under the active panel, otherwise to a
        // MenuBase on the panel or its parent; with no active panel it is ignored.
        GameObject obj = GetActiveMenuObject();
        if(obj != null)
        {
            BackButtonClick backButtonClick = obj.GetComponentInChildren<BackButtonClick>();
            if(backButtonClick != null)
            {
                backButtonClick.OnBackButton();
            }
            else
            {
                MenuBase menu = obj.GetComponent<MenuBase>();
                if (menu == null)
                {
                    menu = obj.transform.parent.GetComponent<MenuBase>();
                }

                if (menu != null)
                {
                    menu.OnBackButton();
                }
            }
        }
    }

    
    /// <summary>
    /// The MenuInfo is stored both as the button's data, which OnClick reads back, and in
    /// buttonDictionary. If the button object or its UIButton is missing, nothing is registered, so
    /// a later request for this type goes through scene loading instead.
    /// </summary>
    public void AttachInputDelegate(
        MenuType buttonType, 
        string buttonName, 
        string menuName, 
        string panelName, 
        bool statusDisplayed)
    {
        GameObject buttonObj = GameObject.Find(buttonName);
        if (buttonObj != null)
        {
            UIButton button = buttonObj.GetComponent<UIButton>();
            if (button != null)
            {
                MenuInfo menuInfo = new MenuInfo(
                        buttonType, 
                        buttonName, 
                        menuName, 
                        panelName, 
                        statusDisplayed,                         
                        GameObject.Find(menuName),
                        new System.Action<MenuInfo>(DefaultOpenCallback));                        
                                                
                button.data = menuInfo;
                button.AddInputDelegate(OnClick);                              
                buttonDictionary.Add(buttonType, menuInfo);
            }
        }    
    }
    
    /// <summary>
    /// Registers a menu with an empty buttonName, reachable only through RequestMenuOpen or
    /// ShowMenuPanel.
    /// </summary>
    public void AttachInputDelegate(
        MenuType buttonType, 
        string menuName, 
        string panelName, 
        bool statusDisplayed)
    {
        MenuInfo menuInfo = new MenuInfo(
                        buttonType, 
                        string.Empty, 
                        menuName, 
                        panelName, 
                        statusDisplayed,                         
                        GameObject.Find(menuName),
                        new System.Action<MenuInfo>(DefaultOpenCallback));                        
                                                         
        buttonDictionary.Add(buttonType, menuInfo);
    }   
    
    /// <summary>
    /// Same as the previous overload, but the given callback replaces DefaultOpenCallback whenever
    /// this menu is opened.
    /// </summary>
    public void AttachInputDelegate(
        MenuType buttonType, 
        string menuName, 
        string panelName, 
        bool statusDisplayed,
        System.Action<MenuInfo> callback)
    {
        MenuInfo menuInfo = new MenuInfo(
                        buttonType, 
                        string.Empty, 
                        menuName, 
                        panelName, 
                        statusDisplayed,                         
                        GameObject.Find(menuName),
                        callback);                        
                                                         
        buttonDictionary.Add(buttonType, menuInfo);
    }
    
    void PlayButtonClickAnim(MenuInfo menuInfo)
    {
        GameObject buttonObj = GameObject.Find(menuInfo.buttonName);
        if (buttonObj != null)
        {
            Animation anim = buttonObj.GetComponent<Animation>();
            if (anim != null)
            {                
                anim.Play("ButtonClick");
                // The sound is played only when the button has an Animation component.
                SeHandler.Instance.Play(14);
            }        
        }
    }
    
    void OnClick(ref POINTER_INFO ptr)
    {
        if(ptr.evt == POINTER_INFO.INPUT_EVENT.TAP)
        {
            // Button data was set to this MenuInfo at registration; the cast expects targetObj to
            // implement IEZDragDrop.
            MenuInfo menuInfo = (MenuInfo)((IEZDragDrop)ptr.targetObj).Data;
            if (menuInfo != null)
            {
                // Nothing happens when the same menu is opened repeatedly.
                if (menuInfo.menuType != activeMenuType)
                {
                    // Retry中にボタンを押された場合は動作を受け付けないように変更
                    if (HomeMenuBase.IsBusy == true || ServerConnection.IsRetrying == true)
                    {
                        return;
                    }
                    
                    // Prevent multi input in a home menu only.
                    if (menuInfo.menuType == HomeMenuController.MenuType.Home)
                    {
                        // Locks input for half a second so a double tap on the Home button cannot
                        // start two opens.
                        InputBlocker.Instance.TimerLock(0.5f);
                    }
                    
                    PlayButtonClickAnim(menuInfo);
                    RequestMenuOpen(menuInfo.menuType);
                }
            }
        }
    }
    
    /// <summary>
    /// The old panel is dismissed by its stored name before the new one comes in. The status bar is
    /// toggled only when the flag changes. For example, going from a menu with the status bar to
    /// one with statusDisplayed false dismisses StatusPanel and sets statusPanelDisplayed to false;
    /// a second such menu changes nothing.
    /// </summary>
    void SwitchMenuPanel(MenuInfo menuInfo)
    {
        DismissPanel(activeMenuName);              
        BringInPanel(menuInfo.panelName);
        
        activeMenuType = menuInfo.menuType;
        activeMenuName = menuInfo.panelName;
        
        if (menuInfo.statusDisplayed == true && statusPanelDisplayed == false)
        {
            BringInPanel(statusPanelName);
            statusPanelDisplayed = true;
        }
        if (menuInfo.statusDisplayed == false && statusPanelDisplayed == true)
        {
            DismissPanel(statusPanelName);
            statusPanelDisplayed = false;
        }
    }
    
    /// <summary>
    /// Same toggle rule as in SwitchMenuPanel, so repeated calls with the same value start no
    /// transition.
    /// </summary>
    public void ShowStatusPanel(bool displayed)
    {
        if (displayed == true && statusPanelDisplayed == false)
        {
            BringInPanel(statusPanelName);
            statusPanelDisplayed = true;
        }
        if (displayed == false && statusPanelDisplayed == true)
        {
            DismissPanel(statusPanelName);
            statusPanelDisplayed = false;
        }
    }
    
    public void ShowMenuPanel(MenuType menuType)
    {
        // The indexer throws KeyNotFoundException for an unregistered type; unlike
        // RequestMenuOpen, this path never loads a scene. Analytics are sent only when the panel
        // actually changes.
        MenuInfo menuInfo = buttonDictionary[menuType]; 
        if (menuInfo != null)
        {
            if (menuInfo.menuType != activeMenuType)
            {
                AnalyticsManager.MenuOpened(menuType);
                SwitchMenuPanel(menuInfo);
            }
        }
    }

    /// <summary>
    /// While HomeMenuBase.IsBusy is set, the request is dropped, not queued.
    /// </summary>
    public void RequestMenuOpen(MenuType menuType)
    {
        if (HomeMenuBase.IsBusy)
        {
            return;
        }
        StartCoroutine(RequestMenuOpenInside(menuType));
    }

    private IEnumerator RequestMenuOpenInside(MenuType menuType)
    {
        // シーンが読まれていない場合はロードする
        if (buttonDictionary.ContainsKey(menuType) == false)
        {
            // Waits for HomeMenu to load and register the menu. If no HomeMenu exists, or the load
            // does not register this type, the lookup below throws KeyNotFoundException.
            yield return StartCoroutine(LoadSceneAndSetup(menuType));
        }

        MenuInfo menuInfo = buttonDictionary[menuType]; 
        
        if (menuInfo != null && menuInfo.menuType != activeMenuType)
        {
            // With nothing open, the target opens at once; otherwise it opens only when the
            // current menu invokes the close callback.
            if (activeMenuType == MenuType.Disable)
            {
                menuInfo.openCallback(menuInfo);
            }
            else
            {
                MenuInfo nowMenuInfo = buttonDictionary[activeMenuType];
                // If the current menu's object was not found at registration, no close request is
                // sent and the target is not opened.
                if (nowMenuInfo.menuObj != null)
                {                    
                    // The close request carries the target type, and the receiver decides when to
                    // call Callback.
                    nowMenuInfo.menuObj.SendMessage(
                        "RequestMenuClose", 
                        new ResponseParameter() { 
                            NextMenu = menuType, 
                            Callback = (result, nextMenu) => {
                                if (result == Result.Ok)
                                {
                                    MenuInfo info = buttonDictionary[nextMenu];                                     
                                    info.openCallback(info);
                                }
                                else if (result == Result.Error)
                                {
                                    MenuInfo info = buttonDictionary[nextMenu];
                                    info.openCallback(info);
                                }
                            }
                        });
                }
            }
        }        
    }

    private IEnumerator LoadSceneAndSetup(MenuType menuType)
    {
        // Uses the first HomeMenu found in the scene; without one the coroutine finishes at once.
        HomeMenu homeMenu = FindObjectOfType(typeof (HomeMenu)) as HomeMenu;
        if (homeMenu != null)
        {
            yield return StartCoroutine(homeMenu.LoadSceneAndSetup(menuType));
        }
    }

    public void HideMenuPanel()
    {
        // Resetting to Disable makes the next RequestMenuOpenInside open its target directly,
        // without sending a close request.
        DismissPanel(activeMenuName);
        activeMenuType = MenuType.Disable;
        activeMenuName = string.Empty;            
        ShowStatusPanel(false);
    }    
    
    GameObject GetActiveMenuObject()
    {
        return GetMenuObject(activeMenuName);
    }
    
    GameObject GetMenuObject(string name)
    {
        GameObject obj = null;
        if (string.IsNullOrEmpty(name) == false)
        {            
            // Searches the GUI object cached in Start, so these lookups need Start to have run.
            Transform child = guiObj.transform.FindChild(name);
            if (child != null)
            {
                obj = child.gameObject;
            }
        }
        return obj;
    }

    void BringInPanel(string name)
    {
        GameObject obj = GetMenuObject(name); 
        if (obj != null)
        {
            UIPanel panel = obj.GetComponent<UIPanel>();
            if (panel != null)
            {
                // The flag is set by HomeMenuObserver.RequestMenuBack; only whether it is null
                // matters, and any value selects the reverse transition.
                object goingBack = ParamBank.Retrieve<object>(ParamBank.Key.MenuBringInBack);
                if (goingBack == null)
                {
                    panel.BringIn();
                }
                else
                {
                    panel.StartTransition(UIPanelManager.SHOW_MODE.BringInBack);
                }
            }
        }
    }

    void DismissPanel(string name)
    {
        GameObject obj = GetMenuObject(name);      
        if (obj != null)
        {
            UIPanel panel = obj.GetComponent<UIPanel>();
            if (panel != null)
            {
                // Same as in BringInPanel, using the dismiss key, so a back request reverses both
                // the outgoing and the incoming panel.
                object goingBack = ParamBank.Retrieve<object>(ParamBank.Key.MenuDismissBack);
                if (goingBack == null)
                {
                    panel.Dismiss();
                }
                else
                {
                    panel.StartTransition(UIPanelManager.SHOW_MODE.DismissBack);
                }
            }
        }
    }

    void DefaultOpenCallback(MenuInfo menu)
    {
        // Asks the menu object itself to run its RequestMenuOpen through SendMessage.
        menu.menuObj.SendMessage("RequestMenuOpen");
    }
    
    /// <summary>
    /// Builds the same MenuInfo as the button overload but does not add it to buttonDictionary, so
    /// a second button can serve an already registered type without a duplicate-key exception. A
    /// tap goes through OnClick to RequestMenuOpen, which loads the scene if the type is still
    /// unregistered.
    /// </summary>
    public void AddShortcutButtonDelegate(MenuType buttonType, 
                                          string buttonName, 
                                          string menuName, 
                                          string panelName, 
                                          bool statusDisplayed)
    {
        GameObject buttonObj = GameObject.Find(buttonName);
        if (buttonObj != null)
        {
            UIButton button = buttonObj.GetComponent<UIButton>();
            if (button != null)
            {
                MenuInfo menuInfo = new MenuInfo(
                        buttonType, 
                        buttonName, 
                        menuName, 
                        panelName, 
                        statusDisplayed,
                        GameObject.Find(menuName),
                        new System.Action<MenuInfo>(DefaultOpenCallback));                        
                                                
                button.data = menuInfo;
                button.AddInputDelegate(OnClick);
            }
        }   
    }
}
