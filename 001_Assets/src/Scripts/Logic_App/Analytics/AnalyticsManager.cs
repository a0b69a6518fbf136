/*
 * Collects gameplay, purchase and session events from across the game and forwards them to
 * analytics back ends. Named events with string fields go to SGAgentAndroid, while screen, launch,
 * revive and sale events go to AdXTracking, and opening the game also initializes Chartboost.
 * Public methods build a string dictionary, often from the monster, mission, summon or device
 * helpers, and pass it to LogDorbetorEvent, which stamps the player ID and sends only while the
 * shared static SGAgent state is ACTIVE. That state is moved only by GameHardOpened and
 * ManageAndroidSession, so GameHardOpened must run before any event can be sent. Most methods wrap
 * their work in try/catch and only report exceptions through Debug.LogError.
 */
using System.Collections.Generic;
using Chartboost;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using UnityEngine;

public class AnalyticsManager : MonoBehaviour
{
    private const int APPLE_APP_ID = 0;
    private const string ADX_CLIENT_ID = "YOUR_ADX_CLIENT_ID";
    public const string PRESENT_GIFTCARD = "PRESENT_GIFTCARD";
    /// <summary>
    /// Field keys added by the private BenefitGranted overload; the Quantity key is also reused by
    /// ConsumablePurchaseCompleted and Summon.
    /// </summary>
    private const string BENEFIT_MONSTER = "Monster";
    private const string BENEFIT_QTY = "Quantity";
    private const string BENEFIT_SOURCE = "Source";
    private const string BENEFIT_TYPE = "BenefitType";
    /// <summary>
    /// Key under which LogDorbetorEvent stamps every event with the player identifier; callers must
    /// not add it themselves, or the duplicate Add throws and the event is dropped.
    /// </summary>
    private const string DORBETOR_ID_PLAYER_ID = "PlayerID";
    private const string TRANSACTION_ID = "TransactionID";
    /// <summary>
    /// Seconds between repeated NewSessionStarted events: 7200 s is two hours, which PlayerLogin
    /// turns into a DateTime tick deadline.
    /// </summary>
    private const int SESSION_PING_INTERVAL_SECS = 7200;

    /// <summary>
    /// Sent by name (ToString) as the Source field of BenefitGranted events.
    /// </summary>
    public enum BenefitSource
    {
        AREA_BONUS, EVOLUTION, EVOLUTION_BONUS, FUSION, LESSONS, MISSION, MISSION_BONUS, PRESENT, SUMMON, UNKNOWN
    }

    /// <summary>
    /// RevivalOffer maps the first three values to AdX event names; ERROR sends nothing.
    /// </summary>
    public enum Offer
    {
        OFFERED, ACCEPTED, DECLINED, ERROR
    }

    /// <summary>
    /// Sent by name as the type field of PushNotificationReceived.
    /// </summary>
    public enum PushNotificationType
    {
        ALL, RAIDBOSS, HATSUMOTO, MISSION_FEVER, SINGLE
    }

    /// <summary>
    /// Outcome passed to InAppPurchase: SUCCESS and ERROR each log an event, while CANCEL only
    /// reaches PlayHavenObserver.
    /// </summary>
    public enum Status
    {
        SUCCESS, CANCEL, ERROR
    }

    /// <summary>
    /// Menus that also produce an SGAgent event when opened; the value is the event name, sent with
    /// only the player ID field.
    /// </summary>
    private static Dictionary<HomeMenuController.MenuType, string> dorbetorScreens = new Dictionary<HomeMenuController.MenuType, string>()
    {
        {HomeMenuController.MenuType.Shop, "EnteredShop"}
    };

    /// <summary>
    /// Menus whose opening is reported to AdX, keyed to the AdX event name. A menu may sit in both
    /// maps, as Shop does, and then both events are sent.
    /// </summary>
    private static Dictionary<HomeMenuController.MenuType, string> adXScreens = new Dictionary<HomeMenuController.MenuType, string>()
    {
        {HomeMenuController.MenuType.Friend, "SGScreen:Friend"},
        {HomeMenuController.MenuType.FriendGreetingReceive, "SGScreen:FriendGreetingReceive"},
        {HomeMenuController.MenuType.FriendGreetingSendAll, "SGScreen:SGScreen:FriendGreetingSendAll"},
        {HomeMenuController.MenuType.FriendHatsutomo, "SGScreen:FriendHatsutomo"},
        {HomeMenuController.MenuType.FriendSearch, "SGScreen:FriendSearch"},
        {HomeMenuController.MenuType.Gacha, "SGScreen:Gacha"},
        {HomeMenuController.MenuType.GachaMagical, "SGScreen:GachaMagical"},
        {HomeMenuController.MenuType.GachaMonsterList, "SGScreen:GachaMonsterList"},
        {HomeMenuController.MenuType.GachaPanel, "SGScreen:GachaPanel"},
        {HomeMenuController.MenuType.Gift, "SGScreen:Gift"},
        {HomeMenuController.MenuType.Lesson, "SGScreen:Lesson"},
        {HomeMenuController.MenuType.Mission, "SGScreen:Mission"},
        {HomeMenuController.MenuType.MonsterEvolve, "SGScreen:MonsterEvolve"},
        {HomeMenuController.MenuType.MonsterSellout, "SGScreen:MonsterSellout"},
        {HomeMenuController.MenuType.MonsterSynthesis, "SGScreen:MonsterSynthesis"},
        {HomeMenuController.MenuType.PresentBox, "SGScreen:"},
        {HomeMenuController.MenuType.Quiz, "SGScreen:Quiz"},
        {HomeMenuController.MenuType.SceneChange, "SGScreen:SceneChange"},
        {HomeMenuController.MenuType.Shop, "SGScreen:Shop"},
        {HomeMenuController.MenuType.SNSConnect, "SGScreen:SNSConnect"}
    };

    /// <summary>
    /// Tick deadline (DateTime.Now.Ticks) for the next automatic PlayerLogin; 0 disables the check
    /// in Update until PlayerLogin first runs, and is restored if computing the deadline fails.
    /// </summary>
    private static long nextSessionPingAt = 0;

    /// <summary>
    /// Lifecycle of the SGAgent connection, shared by all static methods; see SGAgentState for the
    /// transitions.
    /// </summary>
    private static SGAgentState _sgState = SGAgentState.NEUTRAL;

    /// <summary>
    /// Raised by PlayerLogin after NewSessionStarted is logged, including the repeats triggered
    /// from Update.
    /// </summary>
    public static event System.Action OnPlayerLogin;

    /// <summary>
    /// Runs each frame on a live instance but reads only static state; once the deadline passes,
    /// PlayerLogin pushes it two hours forward, so it fires once per interval rather than every
    /// frame.
    /// </summary>
    private void Update()
    {
        if (nextSessionPingAt > 0)
        {
            if (System.DateTime.Now.Ticks > nextSessionPingAt)
            {
                PlayerLogin();
            }
        }
    }

    /// <summary>
    /// Reports a first-time player with the system language name, for example English, plus device
    /// model, OS and game version.
    /// </summary>
    public static void AddNewPlayer()
    {
        try
        {
            string eventName = "AddNewPlayer";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"Language", Application.systemLanguage.ToString()}
            };
            LogDorbetorEvent(eventName, MergeDeviceData(values));
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Shared sink for all BenefitGranted variants: it adds type, quantity and source to the
    /// caller's dictionary in place; if one of those keys is already present, Add throws and the
    /// error is logged instead of the event being sent.
    /// </summary>
    private static void BenefitGranted(string type, int qty, BenefitSource source, Dictionary<string, string> data)
    {
        try
        {
            data.Add(BENEFIT_TYPE, type);
            data.Add(BENEFIT_QTY, qty.ToString());
            data.Add(BENEFIT_SOURCE, source.ToString());

            LogDorbetorEvent("BenefitGranted", data);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Resolves the resource type to an item name; a null or empty name logs an error and sends
    /// nothing.
    /// </summary>
    public static void BenefitGranted(int resourceType, int qty, BenefitSource source)
    {
        string itemName = CommonUtils.GetItemName(resourceType);
        if (!string.IsNullOrEmpty(itemName))
        {
            BenefitGranted(itemName, qty, source, new Dictionary<string, string>());
        }
        else
        {
            Debug.LogError("Unknown benefit grant [resourceType=" + resourceType + ",qty=" + qty + ",source=" + source + "]");
        }
    }

    /// <summary>
    /// Reports a monster by ID, filling the monster fields from the row DataTableUtility returns
    /// for that ID.
    /// </summary>
    public static void BenefitMonsterGranted(int monsterID, int qty, BenefitSource source)
    {
        try
        {
            BenefitGranted(BENEFIT_MONSTER, qty, source, MonsterData(monsterID));
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Single-monster shortcut with qty fixed at 1.
    /// </summary>
    public static void BenefitMonsterGranted(MessageMonsterInfo monster, BenefitSource source)
    {
        BenefitMonsterGranted(monster, 1, source);
    }

    /// <summary>
    /// Unlike the ID overload, this path also records Level, SkillLevel and Experience of the owned
    /// monster.
    /// </summary>
    public static void BenefitMonsterGranted(MessageMonsterInfo monster, int qty, BenefitSource source)
    {
        try
        {
            BenefitGranted(BENEFIT_MONSTER, qty, source, MonsterData(monster));
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Reports a consumable bought with RainbowCoins; an unknown consumable type only produces a
    /// warning.
    /// </summary>
    public static void ConsumablePurchaseCompleted(int consumableType, int qty, int cost)
    {
        try
        {
            string consumableName;
            if (CommonUtils.TryGetItemName(consumableType, out consumableName))
            {
                string eventName = "ConsumablePurchaseCompleted";
                Dictionary<string, string> values = new Dictionary<string, string>()
                {
                    {"RainbowCoins", cost.ToString()},
                    {BENEFIT_QTY, qty.ToString()},
                    {"ConsumableType", consumableName}
                };
                LogDorbetorEvent(eventName, values);
            }
            else
            {
                Debug.LogWarning("Unknown consumable type purchased: " + consumableType);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Sends decompression time rounded to whole milliseconds, so 1530.7 ms goes out as 1531,
    /// together with the asset version and device data.
    /// </summary>
    public static void DecompressionCompleted(System.TimeSpan duration)
    {
        try
        {
            string eventName = "DecompressionCompleted";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"AssetVersion", AssetLoader.AssetVersion.ToString()},
                {"Milliseconds", System.Math.Round(duration.TotalMilliseconds, 0).ToString()}
            };
            LogDorbetorEvent(eventName, MergeDeviceData(values));
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// EvolutionStarted and FusionStarted share one shape: the monster fields plus the gold cost
    /// under GoldCoins.
    /// </summary>
    public static void EvolutionStarted(MonsterInfo monster, int cost)
    {
        try
        {
            Dictionary<string, string> values = MonsterData(monster);
            values.Add("GoldCoins", cost.ToString());
            LogDorbetorEvent("EvolutionStarted", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void FriendRequestAccepted(long friendId)
    {
        try
        {
            // Sent as FriendInviteAccepted, so the event name differs from this method's name; the
            // same holds for FriendInviteSent below.
            string eventName = "FriendInviteAccepted";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"FriendID", friendId.ToString()}
            };
            LogDorbetorEvent(eventName, values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void FriendRequestSent(long friendId)
    {
        try
        {
            string eventName = "FriendInviteSent";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"FriendID", friendId.ToString()}
            };
            LogDorbetorEvent(eventName, values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void FusionStarted(MonsterInfo monster, int cost)
    {
        try
        {
            Dictionary<string, string> values = MonsterData(monster);
            values.Add("GoldCoins", cost.ToString());
            LogDorbetorEvent("FusionStarted", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Cold-start entry point and the only place SGAgent is initialized, and only from NEUTRAL. It
    /// then opens an SGAgent session, reports the app open and a Launch event to AdX, logs
    /// GameHardOpened with device data and initializes Chartboost.
    /// </summary>
    public static void GameHardOpened()
    {
        if (_sgState == SGAgentState.NEUTRAL)
        {
            string groupId = "99";
            string token = "YOUR_SGAGENT_TOKEN";
            // Set before calling init so a throwing init leaves it here: NEUTRAL is never seen
            // again, so init is not retried, and LogDorbetorEvent has no case for INIT_FAILED, so
            // later events are dropped without a log line.
            _sgState = SGAgentState.INIT_FAILED;
            try
            {
                SGAgentAndroid.init(token, groupId);
                Debug.Log("SGAgent initialized");
                // Only a successful init reaches INACTIVE, which ManageAndroidSession below turns
                // into ACTIVE.
                _sgState = SGAgentState.INACTIVE;
            }
            catch (System.Exception exception)
            {
                Debug.LogError("Unable to initialize SGAgent: " + exception.Message);
            }
        }
        // Must run before the GameHardOpened event below; while the state is still INACTIVE,
        // LogDorbetorEvent skips that event.
        ManageAndroidSession(true);
        try
        {
            AdXTracking.reportAppOpen(ADX_CLIENT_ID, APPLE_APP_ID.ToString());
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
        try
        {
            LogDorbetorEvent("GameHardOpened", DeviceData());
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
        LogAdXEvent("Launch");
        InitChartboost();
    }

    /// <summary>
    /// Warm-start counterpart: logs GameSoftOpened, sends Launch to AdX and calls Chartboost init
    /// again, without changing the SGAgent session state.
    /// </summary>
    public static void GameSoftOpened()
    {
        try
        {
            LogDorbetorEvent("GameSoftOpened", DeviceData());
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
        LogAdXEvent("Launch");
        InitChartboost();
    }

    /// <summary>
    /// Moves an ACTIVE session to INACTIVE; events logged after this are skipped by
    /// LogDorbetorEvent.
    /// </summary>
    public static void GameSoftClosed()
    {
        ManageAndroidSession(false);
    }

    /// <summary>
    /// Only INACTIVE with true starts a session and only ACTIVE with false ends one; every other
    /// combination, including NEUTRAL or INIT_FAILED, changes nothing, so repeated calls with the
    /// same flag do nothing.
    /// </summary>
    public static void ManageAndroidSession(bool active)
    {
        Debug.Log("Managnig SGAgent session, active: " + active + ", sgState: " + _sgState);
        if (_sgState == SGAgentState.INACTIVE && active)
        {
            SGAgentAndroid.startSession();
            _sgState = SGAgentState.ACTIVE;
        }
        else if (_sgState == SGAgentState.ACTIVE && !active)
        {
            SGAgentAndroid.endSession();
            _sgState = SGAgentState.INACTIVE;
        }
    }

    /// <summary>
    /// Logged as LeaderUsedByFriend, with IsFriend sent as True or False from bool.ToString.
    /// </summary>
    public static void HelperMonsterSet(long helperId, bool friend, MessageMonsterInfo monster)
    {
        try
        {
            Dictionary<string, string> values = MonsterData(monster);
            values.Add("LendingPlayerID", helperId.ToString());
            values.Add("IsFriend", friend.ToString());
            LogDorbetorEvent("LeaderUsedByFriend", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void InAppPurchase(string transactionId, string productId, Status status)
    {
        InAppPurchase(transactionId, productId, status, null);
    }

    /// <summary>
    /// The price is fetched only on SUCCESS, and a null price, transaction ID or product ID becomes
    /// an empty string. SUCCESS logs InAppPurchaseCompleted with the product title and device data
    /// plus an AdX Sale carrying the price; ERROR logs InAppPurchaseFailed; every status, CANCEL
    /// included, is then passed to PlayHavenObserver.CompleteVGP.
    /// </summary>
    public static void InAppPurchase(string transactionId, string productId, Status status, string receiptData)
    {
        try
        {
            string price = null;
            if (status == Status.SUCCESS)
            {
                price = Binding.Instance.GetProductInfoPrice(productId);
            }
            if (price == null)
            {
                price = string.Empty;
            }
            if (transactionId == null)
            {
                transactionId = string.Empty;
            }
            if (productId == null)
            {
                productId = string.Empty;
            }

            if (status == Status.SUCCESS)
            {
                string productName = Binding.Instance.GetProductInfoTitle(productId);
                if (productName == null)
                {
                    productName = string.Empty;
                }
                string eventName = "InAppPurchaseCompleted";
                var values = new Dictionary<string, string>()
                {
                    {TRANSACTION_ID, transactionId},
                    {"ProductID", productId},
                    {"ProductPrice", price},
                    {"ProductName", productName}
                };

                LogDorbetorEvent(eventName, MergeDeviceData(values));
            }
            else if (status == Status.ERROR)
            {
                string eventName = "InAppPurchaseFailed";
                 var values = new Dictionary<string, string>()
                {
                    {TRANSACTION_ID, transactionId},
                    {"ProductID", productId}
                };

                LogDorbetorEvent(eventName, values);
            }
            PlayHavenObserver.Instance.CompleteVGP(productId, status, null);

            if (status == Status.SUCCESS)
            {
                LogAdXEvent("Sale", price);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Uses the BenefitGranted event name but a different field set (BenefitId, BenefitName,
    /// ShopItemId, ShopPrice) from the private BenefitGranted; unknown item types send nothing and
    /// log nothing.
    /// </summary>
    public static void ItemPurchased(int shopItemId, int itemType, int price)
    {
        try
        {
            string itemName;
            if (CommonUtils.TryGetItemName(itemType, out itemName))
            {
                string eventName = "BenefitGranted";
                Dictionary<string, string> values = new Dictionary<string, string>()
                {
                    {"BenefitId", itemType.ToString()},
                    {"BenefitName", itemName},
                    {"ShopItemId", shopItemId.ToString()},
                    {"ShopPrice", price.ToString()}
                };
                LogDorbetorEvent(eventName, values);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Logs BenefitUsed for known item types only; unknown types are dropped without a log line.
    /// </summary>
    public static void ItemUsed(int itemType)
    {
        try
        {
            string itemName;
            if (CommonUtils.TryGetItemName(itemType, out itemName))
            {
                string eventName = "BenefitUsed";
                Dictionary<string, string> values = new Dictionary<string, string>()
                {
                    {"BenefitId", itemType.ToString()},
                    {"BenefitName", itemName}
                };
                LogDorbetorEvent(eventName, values);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Sent under the event name LeaderSwapped with only the monster fields.
    /// </summary>
    public static void LeadMonsterSet(MonsterInfo monster)
    {
        try
        {
            LogDorbetorEvent("LeaderSwapped", MonsterData(monster));
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Lesson start and completion are separate events, each keyed only by LessonId.
    /// </summary>
    public static void LessonCompleted(int lessonId)
    {
        try
        {
            string eventName = "LessonCompleted";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"LessonId", lessonId.ToString()}
            };
            LogDorbetorEvent(eventName, values);

        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void LessonStarted(int lessonId)
    {
        try
        {
            string eventName = "LessonStarted";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"LessonId", lessonId.ToString()}
            };
            LogDorbetorEvent(eventName, values);

        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Passthrough for a caller-chosen event name and fields; the dictionary must not contain
    /// PlayerID and gains that key in place, so passing the same dictionary twice makes the second
    /// call log an error instead of sending.
    /// </summary>
    public static void LogEvent(string eventName, Dictionary<string, string> values)
    {
        try
        {
            LogDorbetorEvent(eventName, values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Looks the menu up in both maps independently; a menu in neither map reports nothing.
    /// </summary>
    public static void MenuOpened(HomeMenuController.MenuType menu)
    {
        try
        {
            if (dorbetorScreens.ContainsKey(menu))
            {
                LogDorbetorEvent(dorbetorScreens[menu]);
            }
            if (adXScreens.ContainsKey(menu))
            {
                LogAdXEvent(adXScreens[menu]);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Skipped until the tutorial is complete; adds the mission's stamina cost to the common
    /// mission fields.
    /// </summary>
    public static void MissionStarted(CurrentMissionData mission)
    {
        try
        {
            if (IsTutorialComplete())
            {
                Dictionary<string, string> values = MissionData(mission);
                values.Add("StaminaCost", mission.MissionInfo.Stamina.ToString());
                LogDorbetorEvent("MissionStarted", values);
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Unlike MissionStarted and MissionEnded, continue and defeat events are sent during the
    /// tutorial too, using the mission GameDataUtility currently holds.
    /// </summary>
    public static void MissionContinued()
    {
        try
        {
            LogDorbetorEvent("MissionContinued", MissionData());
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void MissionDefeated()
    {
        try
        {
            LogDorbetorEvent("MissionDefeated", MissionData());
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Gated on tutorial completion. It reads the current mission's result, then sends
    /// MissionSucceeded with the four reward amounts when accomplished, or MissionFailed with the
    /// cleared round count otherwise; both carry the elapsed time.
    /// </summary>
    public static void MissionEnded()
    {
        try
        {
            if (IsTutorialComplete())
            {
                CurrentMissionData data = GameDataUtility.GetCurrentMissionData();
                Dictionary<string, string> values = MissionData(data);
                MissionResultInfo result = data.Result;
                values.Add("EllapsedTime", result.ElapsedTime.ToString());
                if (result.MissionAccomplished)
                {
                    values.Add("BlueGemsWon", result.BlueJewel.ToString());
                    values.Add("RedGemsWon", result.RedJewel.ToString());
                    values.Add("GoldCoinsWon", result.GoldCoin.ToString());
                    values.Add("PurpleCoinsWon", result.PurpleCoin.ToString());
                    LogDorbetorEvent("MissionSucceeded", values);
                }
                else
                {
                    values.Add("RoundsCompleted", result.ClearRoundNo.ToString());
                    LogDorbetorEvent("MissionFailed", values);
                }
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Adds the monster's sell price to its monster fields.
    /// </summary>
    public static void MonsterSold(MonsterInfo monster)
    {
        try
        {
            Dictionary<string, string> values = MonsterData(monster);
            values.Add("SellPrice", monster.SellPrice.ToString());
            LogDorbetorEvent("MonsterSold", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }
    /// <summary>
    /// Team membership changes carry only the monster fields.
    /// </summary>
    public static void MonsterAddedToTeam(MonsterInfo monster)
    {
        try
        {
            Dictionary <string, string> values = MonsterData(monster);
            LogDorbetorEvent("MonsterAddedToTeam", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void MonsterRemovedFromTeam(MonsterInfo monster)
    {
        try
        {
            Dictionary <string, string> values = MonsterData(monster);
            LogDorbetorEvent("MonsterRemovedFromTeam", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Logs NewSessionStarted with the advertising and vendor IDs (N/A when null), raises
    /// OnPlayerLogin, then schedules the next repeat. Each call moves the deadline, so a direct
    /// call also postpones the next automatic one from Update.
    /// </summary>
    public static void PlayerLogin()
    {
        string eventName = "NewSessionStarted";
        Dictionary<string, string> values = new Dictionary<string, string>()
        {
            {"advertisingId", NullToNA(Binding.Instance.GetAdvertisingId())},
            {"vendorId", NullToNA(Binding.Instance.GetVendorId())}
        };
        LogDorbetorEvent(eventName, values);
        if (OnPlayerLogin != null)
        {
            OnPlayerLogin();
        }
        try
        {
            // Example: called at 12:00:00, the deadline becomes 14:00:00, which is 7200 ×
            // 10,000,000 = 72,000,000,000 ticks later.
            nextSessionPingAt = System.DateTime.Now.AddSeconds(SESSION_PING_INTERVAL_SECS).Ticks;
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
            // Resetting to 0 turns the periodic ping off; keeping the old, already-passed deadline
            // would make Update call this every frame.
            nextSessionPingAt = 0;
        }
    }

    /// <summary>
    /// Maps the offer status to an AdX event name; nothing is sent to SGAgent.
    /// </summary>
    public static void RevivalOffer(Offer status)
    {
        try
        {
            string adxEventName;
            switch (status)
            {
                case Offer.OFFERED:
                    adxEventName = "ReviveOffer";
                    break;
                case Offer.ACCEPTED:
                    adxEventName = "ReviveAccept";
                    break;
                case Offer.DECLINED:
                    adxEventName = "ReviveDecline";
                    break;
                default:
                    return;
            }
            LogAdXEvent(adxEventName);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Reports a summon draw: gacha name and ID from SummonData, plus quantity, the item name of
    /// the paying resource, and the cost.
    /// </summary>
    public static void Summon(int type, int id, int qty, int resourceType, int cost)
    {
        try
        {
            Dictionary<string, string> values = SummonData(type, id);
            values.Add(BENEFIT_QTY, qty.ToString());
            values.Add("Resource", CommonUtils.GetItemName(resourceType));
            values.Add("Cost", cost.ToString());
            LogDorbetorEvent("Summon", values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Uses the same gacha name and ID fields as Summon, taken from the summon message.
    /// </summary>
    public static void SummonOpened(MessageSummonInfo summon)
    {
        try
        {
            LogDorbetorEvent("SummonOpened", SummonData(summon.GachaType, summon.GachaId));
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Sends only the PlayerID field; LogDorbetorEvent catches its own exceptions, so no try block
    /// is needed here.
    /// </summary>
    public static void TutorialEnded()
    {
        LogDorbetorEvent("TutorialEnded");
    }

    /// <summary>
    /// Records which tutorial message was shown at which step.
    /// </summary>
    public static void TutorialMessage(int stepId, string messageId)
    {
        try
        {
            string eventName = "TutorialMessage";
            Dictionary<string, string> values = new Dictionary<string, string>
			    {
				    {"stepId", stepId.ToString()},
				    {"messageId", messageId}
			    };
            LogDorbetorEvent(eventName, values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    public static void TutorialStep(int stepId)
    {
        try
        {
            string eventName = "TutorialStep";
            Dictionary<string, string> values = new Dictionary<string, string>
			    {
				    {"stepId", stepId.ToString()}
			    };
            LogDorbetorEvent(eventName, values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// param defaults to an empty string, so the param field is always present.
    /// </summary>
    public static void PushNotificationReceived(PushNotificationType type, string param = "")
    {
        try
        {
            string eventName = "PushNotificationReceived";
            Dictionary<string, string> values = new Dictionary<string, string>()
            {
                {"type", type.ToString()},
                {"param", param}
            };
            LogDorbetorEvent(eventName, values);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }


    /// <summary>
    /// AdX events without a price send an empty price.
    /// </summary>
    private static void LogAdXEvent(string eventName)
    {
        LogAdXEvent(eventName, null);
    }

    /// <summary>
    /// Every AdX event goes out under ADX_CLIENT_ID with an empty fourth argument; a null price
    /// becomes an empty string first.
    /// </summary>
    private static void LogAdXEvent(string eventName, string price)
    {
        try
        {
            if (price == null)
            {
                price = string.Empty;
            }
            AdXTracking.SendAdXEvent(ADX_CLIENT_ID, eventName, price, string.Empty);
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Called on every hard and soft open, so CBBinding.init can run several times per process;
    /// failures are logged with a Chartboost prefix.
    /// </summary>
    private static void InitChartboost()
    {
        try
        {
            CBBinding.init();
        }
        catch (System.Exception exception)
        {
            Debug.LogError("Error calling Chartboost SDK init(): " + exception.Message);
        }
    }

    /// <summary>
    /// For events with no fields of their own: the null dictionary is replaced with a fresh one
    /// that receives only PlayerID.
    /// </summary>
    private static void LogDorbetorEvent(string eventName)
    {
        LogDorbetorEvent(eventName, null);
    }

    /// <summary>
    /// All SGAgent events pass through here. It stamps PlayerID into the caller's dictionary and
    /// sends only in ACTIVE; INACTIVE and NEUTRAL log an error, and INIT_FAILED matches no case, so
    /// nothing is output. Any exception, such as a duplicate PlayerID key, is caught and logged.
    /// </summary>
    private static void LogDorbetorEvent(string eventName, Dictionary<string, string> values)
    {
        try
        {
            if (values == null)
            {
                values = new Dictionary<string, string>();
            }
            values.Add(DORBETOR_ID_PLAYER_ID, PlayerIdentifier());
            switch (_sgState)
            {
                case SGAgentState.ACTIVE:
                    Debug.Log("Sending event " + eventName + " with " + values.Count + " values.");
                    SGAgentAndroid.logEvent(eventName, values);
                    break;
                case SGAgentState.INACTIVE:
                    Debug.LogError("Skipping event logged during pause?");
                    break;
                case SGAgentState.NEUTRAL:
                    Debug.LogError("What? No GameHardOpened call?");
                    break;
            }
        }
        catch (System.Exception exception)
        {
            Debug.LogError(exception.Message);
        }
    }

    /// <summary>
    /// Gates the MissionStarted and MissionEnded events.
    /// </summary>
    private static bool IsTutorialComplete()
    {
        return Observer.TutorialStatus.IsComplete;
    }

    /// <summary>
    /// Fresh dictionary holding only the three device fields.
    /// </summary>
    private static Dictionary<string, string> DeviceData()
    {
        return MergeDeviceData(new Dictionary<string, string>());
    }

    /// <summary>
    /// Adds device model, OS string and game version to the given dictionary in place and returns
    /// the same instance; Add throws if any of those keys is already there.
    /// </summary>
    private static Dictionary<string, string> MergeDeviceData(Dictionary<string, string> data)
    {
        data.Add("DeviceModel", GameContext.Instance.DeviceModel);
        data.Add("OSVersion", SystemInfo.operatingSystem);
        data.Add("GameVersion", GameContext.Instance.Version.ToString());
        return data;
    }

    /// <summary>
    /// Uses the mission GameDataUtility currently holds.
    /// </summary>
    private static Dictionary<string, string> MissionData()
    {
        return MissionData(GameDataUtility.GetCurrentMissionData());
    }

    /// <summary>
    /// MissionType is chosen by first match: raid, then party, then PvP event flags, else the
    /// selected area's type (NORMAL or SPECIAL). It stays empty when nothing matches or no area is
    /// selected, so a mission flagged both raid and PvP is reported as RAID.
    /// </summary>
    private static Dictionary<string, string> MissionData(CurrentMissionData mission)
    {
        string missionType = string.Empty;
        if (mission.MissionInfo.IsRaidEvent)
        {
            missionType = "RAID";
        }
        else if (mission.MissionInfo.IsPartyEvent)
        {
            missionType = "PARTY";
        }
        else if (mission.MissionInfo.IsPvpEvent)
        {
            missionType = "PVP";
        }
        else if (MessageCacheData.SelectedArea != null)
        {
            if (MessageCacheData.SelectedArea.AreaType == ConstMission.TYPE_NORMAL)
            {
                missionType = "NORMAL";
            }
            else if (MessageCacheData.SelectedArea.AreaType == ConstMission.TYPE_SPECIAL)
            {
                missionType = "SPECIAL";
            }
        }
        // PlayerLevel comes from the player's rank and TeamCost from the mission team's total
        // cost.
        return new Dictionary<string, string>
        {
            {"MissionID", mission.MissionInfo.ID.ToString()},
            {"MissionName", StaticMessage.GetMessage(mission.MissionInfo.ViewName)},
            {"MissionType", missionType},
            {"PlayerLevel", PlayerDataUtility.PlayerParameter.Rank.ToString()},
            {"TeamCost", mission.MyMonsterTeam.GetTotalCost().ToString()}
        };
    }

    /// <summary>
    /// Base monster fields from the static data row: ID, name resolved through StaticMessage, and
    /// display names for rarity, attribute and species (from assortment).
    /// </summary>
    private static Dictionary<string, string> MonsterData(DataMonsterRow monster)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("MonsterId", monster.id.ToString());
        values.Add("MonsterName", StaticMessage.GetMessage(monster.name_ja));
        values.Add("Rarity", MonsterViewName.Rarity(monster.rarity));
        values.Add("Attribute", MonsterViewName.Attribute(monster.attribute));
        values.Add("Species", MonsterViewName.Species(monster.assortment));
        return values;
    }

    private static Dictionary<string, string> MonsterData(int monsterId)
    {
        return MonsterData(DataTableUtility.GetMonsterData(monsterId));
    }

    /// <summary>
    /// Extends the static fields with the owned monster's level, skill level and experience.
    /// </summary>
    private static Dictionary<string, string> MonsterData(MessageMonsterInfo monster)
    {
        Dictionary<string, string> values = MonsterData(monster.MonsterId);
        values.Add("Level", monster.Level.ToString());
        values.Add("SkillLevel", monster.SkillLevel.ToString());
        values.Add("Experience", monster.Exp.ToString());
        return values;
    }
    private static Dictionary <string, string> MonsterData(MonsterInfo monster)
    {
        return MonsterData(monster.MyInfo);
    }

    /// <summary>
    /// Type is the gacha display name from GachaUtility and Id the raw number.
    /// </summary>
    private static Dictionary<string, string> SummonData(int type, int id)
    {
        Dictionary<string, string> values = new Dictionary<string, string>();
        values.Add("Type", GachaUtility.GetGachaName(type));
        values.Add("Id", id.ToString());
        return values;
    }

    /// <summary>
    /// Value stamped as PlayerID on every SGAgent event.
    /// </summary>
    private static string PlayerIdentifier()
    {
        return Observer.UserProfile.userIdentifier.ToString();
    }

    /// <summary>
    /// Only null becomes N/A; an empty string passes through unchanged.
    /// </summary>
    private static string NullToNA(string str)
    {
        return str != null ? str : "N/A";
    }

    /// <summary>
    /// NEUTRAL before GameHardOpened; INIT_FAILED once SGAgent init has thrown, with no way out;
    /// INACTIVE after init or after a session ends; ACTIVE while a session runs, the only state in
    /// which events are sent.
    /// </summary>
    private enum SGAgentState
    {
        NEUTRAL, INIT_FAILED, INACTIVE, ACTIVE
    }
}
