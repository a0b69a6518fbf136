/*
 * Defines the common shape of the protocol messages and turns a decoded server reply into a typed
 * response object. Each message type supplies a wire name and a ToObject that flattens it into a
 * Hashtable, and response types also expose a static FromObject that reads such a Hashtable back.
 * ResponseFromObject is the entry point for replies. Given the message name that was sent and the
 * decoded Hashtable, it picks the response class for that name and leaves all field parsing to
 * that class's FromObject. A request and its response can share one name, as answer_quiz does, so
 * this factory only ever builds the response side.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Subclasses must provide MessageName and ToObject. Result and UseHttps are optional overrides
	/// whose base versions keep no state.
	/// </summary>
	public abstract class BaseMessage
	{
		/// <summary>
		/// Wire name of the message and the key that ResponseFromObject switches on. A request and
		/// its response can return the same string, as both answer_quiz classes do, so the name
		/// alone does not tell which direction a message goes.
		/// </summary>
		public abstract string MessageName { get; }
		
		/// <summary>
		/// The base getter returns 0 and the setter discards the value. On a type that does not
		/// override Result, assigning 5 and reading it back still gives 0. Response types that
		/// carry a status code, such as MessageAnswerQuizResponse, override it with an
		/// auto-property so the parsed value is kept.
		/// </summary>
		public virtual int Result { get { return 0; } set { } }
		/// <summary>
		/// Works like Result: it reads false unless a subclass overrides it, and setting it through
		/// the base version has no effect.
		/// </summary>
		public virtual bool UseHttps { get { return false; } set { } }
		
		/// <summary>
		/// In the implementations here, each field goes under its snake_case key, nested messages
		/// are converted through their own ToObject, and lists become ArrayLists of nested tables.
		/// Hashtable.Add throws on a repeated key, so each implementation must use every key only
		/// once.
		/// </summary>
		public abstract Hashtable ToObject();

		/// <summary>
		/// Builds the typed response for a reply: messageName picks the class, and hashtable is
		/// handed unchanged to that class's FromObject. For example,
		/// ResponseFromObject("answer_quiz", table) returns a MessageAnswerQuizResponse typed as
		/// BaseMessage, and callers cast it to reach PresentGroupInfo. No null check is made on
		/// hashtable here. MessageAnswerQuizResponse.FromObject calls ContainsKey on it, so a null
		/// table throws NullReferenceException for that name. Callers must treat a null return as
		/// an unrecognised message name.
		/// </summary>
		public static BaseMessage ResponseFromObject( string messageName, Hashtable hashtable )
		{
			// A C# string switch compares ordinally and case-sensitively, with no trimming, so
			// "Login" or "login " fall to default. A null messageName matches no case and also
			// returns null. A new response type needs its own case here, and a name listed twice
			// would not compile.
			switch( messageName ) {
                // MessageAnswerQuizResponse.FromObject reads result and present_group_info, so a
                // reply whose result is 3.0 yields Result 3.
                case "answer_quiz":
                    // Every case returns at once, so there is no fall-through and the order of the
                    // labels does not affect which one matches.
                    return MessageAnswerQuizResponse.FromObject( hashtable );
                case "bulk_accept_friends":
                    return MessageBulkAcceptFriendsResponse.FromObject( hashtable );
                case "bulk_request_hatsutomo":
                    return MessageBulkRequestHatsutomoResponse.FromObject( hashtable );
                case "bulk_send_gift_card":
                    return MessageBulkSendGiftCardResponse.FromObject( hashtable );
                case "buy_campaign_shop_item":
                    return MessageBuyCampaignShopItemResponse.FromObject( hashtable );
                case "buy_gift_coin_item":
                    return MessageBuyGiftCoinItemResponse.FromObject( hashtable );
                // Matching uses the whole string, so buy_sc never captures
                // buy_sc_from_google_play; each name needs its own exact label.
                case "buy_sc":
                    return MessageBuyScResponse.FromObject( hashtable );
                case "buy_sc_from_google_play":
                    return MessageBuyScFromGooglePlayResponse.FromObject( hashtable );
                case "buy_service":
                    return MessageBuyServiceResponse.FromObject( hashtable );
                case "buy_shop_item":
                    return MessageBuyShopItemResponse.FromObject( hashtable );
                case "create_party_mission_room":
                    return MessageCreatePartyMissionRoomResponse.FromObject( hashtable );
				// Debug names are routed the same way as the others; the switch makes no
				// distinction between debug and normal replies.
				case "debug":
					return MessageDebugResponse.FromObject( hashtable );
                case "debug_add_friend":
                    return MessageDebugAddFriendResponse.FromObject( hashtable );
                case "debug_add_monster":
                    return MessageDebugAddMonsterResponse.FromObject( hashtable );
                case "debug_add_resources":
                    return MessageDebugAddResourcesResponse.FromObject( hashtable );
                case "debug_daily_bonus":
                    return MessageDebugDailyBonusResponse.FromObject( hashtable );
                case "debug_party_mission_map":
                    return MessageDebugPartyMissionMapResponse.FromObject( hashtable );
                case "error_dump":
                    return MessageErrorDumpResponse.FromObject( hashtable );
                case "evolution_synthesis":
                    return MessageEvolutionSynthesisResponse.FromObject( hashtable );
                case "get_applifier_rewards":
                    return MessageGetApplifierRewardsResponse.FromObject( hashtable );
                case "get_area_list":
                    return MessageGetAreaListResponse.FromObject( hashtable );
                case "get_box_gacha_list":
                    return MessageGetBoxGachaListResponse.FromObject( hashtable );
                case "get_fever_status":
                    return MessageGetFeverStatusResponse.FromObject( hashtable );
                case "get_formation":
                    return MessageGetFormationResponse.FromObject( hashtable );
                case "get_friend_greeting_infos":
                    return MessageGetFriendGreetingInfosResponse.FromObject( hashtable );
                case "get_friend_greeting_messages":
                    return MessageGetFriendGreetingMessagesResponse.FromObject( hashtable );
                case "get_friend_list":
                    return MessageGetFriendListResponse.FromObject( hashtable );
                case "get_gacha_list":
                    return MessageGetGachaListResponse.FromObject( hashtable );
                case "get_gift_info":
                    return MessageGetGiftInfoResponse.FromObject( hashtable );
                case "get_guide_images":
                    return MessageGetGuideImagesResponse.FromObject( hashtable );
                case "get_hatsutomo_candidate":
                    return MessageGetHatsutomoCandidateResponse.FromObject( hashtable );
                case "get_hatsutomo_info":
                    return MessageGetHatsutomoInfoResponse.FromObject( hashtable );
                case "get_helpers":
                    return MessageGetHelpersResponse.FromObject( hashtable );
                case "get_lesson_list":
                    return MessageGetLessonListResponse.FromObject( hashtable );
                case "get_login_bonus":
                    return MessageGetLoginBonusResponse.FromObject( hashtable );
                case "get_magical_gacha_list":
                    return MessageGetMagicalGachaListResponse.FromObject( hashtable );
                case "get_magical_gacha_monster_list":
                    return MessageGetMagicalGachaMonsterListResponse.FromObject( hashtable );
                case "get_miracle_gacha_list":
                    return MessageGetMiracleGachaListResponse.FromObject( hashtable );
                case "get_mission_detail":
                    return MessageGetMissionDetailResponse.FromObject( hashtable );
                case "get_monster_collections":
                    return MessageGetMonsterCollectionsResponse.FromObject( hashtable );
                case "get_monsters":
                    return MessageGetMonstersResponse.FromObject( hashtable );
                case "get_normal_gacha_monster_list":
                    return MessageGetNormalGachaMonsterListResponse.FromObject( hashtable );
                case "get_notification_detail":
                    return MessageGetNotificationDetailResponse.FromObject( hashtable );
                case "get_notification_popups":
                    return MessageGetNotificationPopupsResponse.FromObject( hashtable );
                case "get_notifications":
                    return MessageGetNotificationsResponse.FromObject( hashtable );
                case "get_options":
                    return MessageGetOptionsResponse.FromObject( hashtable );
                case "get_party_mission_bonus":
                    return MessageGetPartyMissionBonusResponse.FromObject( hashtable );
                case "get_party_mission_detail":
                    return MessageGetPartyMissionDetailResponse.FromObject( hashtable );
                case "get_party_mission_event":
                    return MessageGetPartyMissionEventResponse.FromObject( hashtable );
                case "get_party_mission_map":
                    return MessageGetPartyMissionMapResponse.FromObject( hashtable );
                case "get_party_mission_panel":
                    return MessageGetPartyMissionPanelResponse.FromObject( hashtable );
                case "get_party_mission_room_detail":
                    return MessageGetPartyMissionRoomDetailResponse.FromObject( hashtable );
                case "get_party_mission_rooms":
                    return MessageGetPartyMissionRoomsResponse.FromObject( hashtable );
                case "get_player_action_status":
                    return MessageGetPlayerActionStatusResponse.FromObject( hashtable );
                case "get_player_status":
                    return MessageGetPlayerStatusResponse.FromObject( hashtable );
                case "get_present_list":
                    return MessageGetPresentListResponse.FromObject( hashtable );
                case "get_pvp_areas":
                    return MessageGetPvpAreasResponse.FromObject( hashtable );
                case "get_pvp_missions":
                    return MessageGetPvpMissionsResponse.FromObject( hashtable );
                case "get_pvp_team":
                    return MessageGetPvpTeamResponse.FromObject( hashtable );
                case "get_pvp_test_mission":
                    return MessageGetPvpTestMissionResponse.FromObject( hashtable );
                case "get_quiz_list":
                    return MessageGetQuizListResponse.FromObject( hashtable );
                case "get_quiz_set_list":
                    return MessageGetQuizSetListResponse.FromObject( hashtable );
                case "get_raid_attack_histories":
                    return MessageGetRaidAttackHistoriesResponse.FromObject( hashtable );
                case "get_raid_detail":
                    return MessageGetRaidDetailResponse.FromObject( hashtable );
                case "get_raid_list":
                    return MessageGetRaidListResponse.FromObject( hashtable );
                case "get_ranking_event_monster":
                    return MessageGetRankingEventMonsterResponse.FromObject( hashtable );
                case "get_resources":
                    return MessageGetResourcesResponse.FromObject( hashtable );
                case "get_sc_charge_list":
                    return MessageGetScChargeListResponse.FromObject( hashtable );
                case "get_shop_item_list":
                    return MessageGetShopItemListResponse.FromObject( hashtable );
                case "get_sns_state":
                    return MessageGetSnsStateResponse.FromObject( hashtable );
                case "get_status":
                    return MessageGetStatusResponse.FromObject( hashtable );
                case "get_summon_list":
                    return MessageGetSummonListResponse.FromObject( hashtable );
                case "get_switch_status":
                    return MessageGetSwitchStatusResponse.FromObject( hashtable );
                case "get_synthesis_campaign_time":
                    return MessageGetSynthesisCampaignTimeResponse.FromObject( hashtable );
                case "get_ticker_message":
                    return MessageGetTickerMessageResponse.FromObject( hashtable );
                case "get_tutorial":
                    return MessageGetTutorialResponse.FromObject( hashtable );
                case "get_tutorial_get_monster":
                    return MessageGetTutorialGetMonsterResponse.FromObject( hashtable );
                case "login":
                    return MessageLoginResponse.FromObject( hashtable );
                case "receive_applifier_reward":
                    return MessageReceiveApplifierRewardResponse.FromObject( hashtable );
                case "receive_lesson_reward":
                    return MessageReceiveLessonRewardResponse.FromObject( hashtable );
                case "receive_party_mission_bonus":
                    return MessageReceivePartyMissionBonusResponse.FromObject( hashtable );
                case "receive_present":
                    return MessageReceivePresentResponse.FromObject( hashtable );
                case "receive_pvp_results":
                    return MessageReceivePvpResultsResponse.FromObject( hashtable );
                case "receive_raid_bonus":
                    return MessageReceiveRaidBonusResponse.FromObject( hashtable );
                case "register":
                    return MessageRegisterResponse.FromObject( hashtable );
                case "reinforce_synthesis":
                    return MessageReinforceSynthesisResponse.FromObject( hashtable );
                case "request_friend":
                    return MessageRequestFriendResponse.FromObject( hashtable );
                case "request_friend_greeting":
                    return MessageRequestFriendGreetingResponse.FromObject( hashtable );
                case "restore_switch":
                    return MessageRestoreSwitchResponse.FromObject( hashtable );
                case "roll_box_gacha":
                    return MessageRollBoxGachaResponse.FromObject( hashtable );
                case "roll_gacha":
                    return MessageRollGachaResponse.FromObject( hashtable );
                case "roll_magical_gacha":
                    return MessageRollMagicalGachaResponse.FromObject( hashtable );
                case "roll_miracle_gacha":
                    return MessageRollMiracleGachaResponse.FromObject( hashtable );
                case "rush_pvp_mission":
                    return MessageRushPvpMissionResponse.FromObject( hashtable );
                case "search_user":
                    return MessageSearchUserResponse.FromObject( hashtable );
                case "sell_monsters":
                    return MessageSellMonstersResponse.FromObject( hashtable );
                case "send_gift_card":
                    return MessageSendGiftCardResponse.FromObject( hashtable );
                // service and buy_service are distinct labels because matching is exact, not by
                // suffix or prefix.
                case "service":
                    return MessageServiceResponse.FromObject( hashtable );
                case "set_formation":
                    return MessageSetFormationResponse.FromObject( hashtable );
                case "set_friend_greeting":
                    return MessageSetFriendGreetingResponse.FromObject( hashtable );
                // set_friend_greeting_all is matched on its own and is not treated as a variant of
                // set_friend_greeting.
                case "set_friend_greeting_all":
                    return MessageSetFriendGreetingAllResponse.FromObject( hashtable );
                case "set_mission_finish":
                    return MessageSetMissionFinishResponse.FromObject( hashtable );
                case "set_party_mission_finish":
                    return MessageSetPartyMissionFinishResponse.FromObject( hashtable );
                case "set_party_mission_panel":
                    return MessageSetPartyMissionPanelResponse.FromObject( hashtable );
                case "set_party_mission_room":
                    return MessageSetPartyMissionRoomResponse.FromObject( hashtable );
                case "set_push_notifications":
                    return MessageSetPushNotificationsResponse.FromObject( hashtable );
                case "set_pvp_team":
                    return MessageSetPvpTeamResponse.FromObject( hashtable );
                case "set_raid_finish":
                    return MessageSetRaidFinishResponse.FromObject( hashtable );
                case "set_switch":
                    return MessageSetSwitchResponse.FromObject( hashtable );
                case "set_tutorial":
                    return MessageSetTutorialResponse.FromObject( hashtable );
                case "set_tutorial_finish":
                    return MessageSetTutorialFinishResponse.FromObject( hashtable );
                case "shake_friends":
                    return MessageShakeFriendsResponse.FromObject( hashtable );
                case "sns_auth":
                    return MessageSnsAuthResponse.FromObject( hashtable );
                case "sns_post":
                    return MessageSnsPostResponse.FromObject( hashtable );
                case "supply_box_gacha_monster":
                    return MessageSupplyBoxGachaMonsterResponse.FromObject( hashtable );
                case "use_item":
                    return MessageUseItemResponse.FromObject( hashtable );
                // Any unlisted name ends here and gives null rather than an exception. This
                // includes the names of nested info types such as action_resource_info, area_info
                // and bonus_info.
                default:
					return null;
			}
		}
	}
}
