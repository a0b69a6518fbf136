/// <summary>
/// Groups the integer codes the game passes around, with one static class per topic: cheat reports,
/// debug commands, friends, gacha, missions, party panels, resources, server result codes, status
/// flags, tutorial steps and more. Every member is a C# const, so its value is compiled into each
/// place that uses it. None of the classes holds state, and no call order applies. Some values act
/// as enumerations, some as bit positions and some as limits or counts. The same numbers repeat
/// freely across classes and groups, so a value only has meaning next to the field it was read for.
/// </summary>
public static class ConstCheat 
{
    /// <summary>
    /// Zero means no cheat was found, and every detection code is positive, so any nonzero value
    /// shows that something was flagged.
    /// </summary>
    public const int NONE                        = 0;
    /// <summary>
    /// The 100s cover the device and installed tools. Within each pair the odd value is iOS and the
    /// even value is Android, as with 101 and 102.
    /// </summary>
    public const int JAILBREAK_IOS               = 101;
    public const int JAILBREAK_ANDROID           = 102;
    public const int CRACKING_TOOL_IOS           = 103;
    public const int CRACKING_TOOL_ANDROID       = 104;
    /// <summary>
    /// Changed in-game values take 10001 to 10005, well apart from the 100s, so a range check on
    /// that span picks them out without touching the device codes.
    /// </summary>
    public const int CHANGED_HP                  = 10001;
    public const int CHANGED_MAX_HP              = 10002;
    public const int CHANGED_SKILLBOX            = 10003;
    public const int CHANGED_ATTACK_POINT        = 10004;
    public const int CHANGED_PLAYTIME            = 10005;
    /// <summary>
    /// The 10101 pair follows the same rule as 101 to 104: odd is iOS and even is Android.
    /// </summary>
    public const int CHANGE_APP_BINARY_IOS       = 10101;
    public const int CHANGE_APP_BINARY_ANDROID   = 10102;
}
public static class ConstDebug 
{
    /// <summary>
    /// Debug command numbers run from 1 to 16 without gaps, and each is distinct, so a new command
    /// can take 17 without a clash.
    /// </summary>
    public const int RECOVER_STAMINA                = 1;
    public const int RECOVER_GATS                   = 2;
    public const int HELPER_CLEAR                   = 3;
    public const int ADD_SC                         = 4;
    public const int ADD_EXP                        = 5;
    public const int USE_STAMINA                    = 6;
    public const int USE_GUTS                       = 7;
    public const int SKIP_TUTORIAL                  = 8;
    public const int COMPLETE_MONSTER_COLLECTIONS   = 9;
    public const int GIFT_CARD_SEND_TIME_RESET      = 10;
    public const int ADD_GACHA_TICKET               = 11;
    public const int ADD_GIFT_COIN                  = 12;
    public const int FRIEND_GREETING_RESET          = 13;
    public const int MISSION_ALL_CLEAR				= 14;
    public const int ADD_FEVER_POINT				= 15;
    public const int HEROIC_MISSION					= 16;
}
public static class ConstDefaultHelper
{
    /// <summary>
    /// These five values form one set for a single helper: helper ID 1 is paired with monster 5014
    /// at level 10 and skill level 1.
    /// </summary>
    public const int    ID                  = 1;
    public const string NAME_LABEL          = "$_LILY";
    public const int    MONSTER_ID          = 5014;
    public const int    MONSTER_LEVEL       = 10;
    public const int    MONSTER_SKILL_LV    = 1;
}

public static class ConstFever
{
    /// <summary>
    /// The values start at 0, so they can only serve as bit positions, not masks. For example,
    /// position 3 (BIT_FRIEND) stands for mask 1 &lt;&lt; 3 = 8. They follow the same order as
    /// ConstMission.BIT_FEVER_EVENT to BIT_FEVER_BONUS but are shifted down by 3, so a position
    /// from one class cannot be used on the other's field unchanged.
    /// </summary>
    public const int    BIT_EVENT           = 0;
    public const int    BIT_START           = 1;
    public const int    BIT_FEVER           = 2;
    public const int    BIT_FRIEND          = 3;
    public const int    BIT_BONUS           = 4;
}

public static class ConstFormation
{
    /// <summary>
    /// The two slot markers are 0 and 1, both far below the 1000 held in SYSTEM_RESERVE_MAX.
    /// </summary>
    public const int EMPTY					= 0;
    public const int FRIEND				    = 1;
    public const int SYSTEM_RESERVE_MAX	    = 1000;
}
public static class ConstFriend
{
    /// <summary>
    /// Relationship states run from 0 to 5 without gaps. They reuse numbers from the request types
    /// below (1 to 6), so a state must never be compared with a request type.
    /// </summary>
    public const int STATE_NONE				                = 0;
    public const int STATE_SEND_REQUEST			            = 1;
    public const int STATE_RECV_REQUEST			            = 2;
    public const int STATE_ACCEPTED				            = 3;
    public const int STATE_RECV_READ			            = 4;
    public const int STATE_SELF				                = 5;

    // リクエスト種別
    public const int REQUEST_TYPE_REQUEST		            = 1;
    /// <summary>
    /// Request types run from 1 to 6, and none of them uses 0.
    /// </summary>
    public const int REQUEST_TYPE_ACCEPT		            = 2;
    public const int REQUEST_TYPE_REFUSE		            = 3;
    public const int REQUEST_TYPE_CANCEL		            = 4;
    public const int REQUEST_TYPE_DELETE		            = 5;
    public const int REQUEST_TYPE_SHAKE		                = 6;

    /// <summary>
    /// Upper bound of 20 for the bonus count.
    /// </summary>
    public const int MAX_HATSUTOMO_BONUS_COUNT              = 20;

    /// <summary>
    /// NG is 0 and OK is 1, so a comparison with 0 reads the value directly as false or true.
    /// </summary>
    public const int GREETING_STATE_NG                      = 0;
    public const int GREETING_STATE_OK                      = 1;

    /// <summary>
    /// The two shake request modes are 1 and 2, and no mode uses 0.
    /// </summary>
    public const int REQUEST_SHAKE_REGISTER                 = 1;
    public const int REQUEST_SHAKE_GET_LIST_ONLY            = 2;

    /// <summary>
    /// A shake user list holds at most 10 users.
    /// </summary>
    public const int SHAKE_USER_LIST_MAX                    = 10;
}
public static class ConstFriendGreeting
{
    /// <summary>
    /// Each of the four groups here is a two-value switch on 0 and 1. The NONE, UNREAD, NONE and
    /// EACH sides are 0 in turn.
    /// </summary>
    public const int REQUEST_TYPE_NONE              = 0;
    public const int REQUEST_TYPE_DELETE	        = 1;
    
    public const int STATUS_UNREAD		            = 0;
    public const int STATUS_READ		            = 1;

    public const int BONUS_NONE			            = 0;
    public const int BONUS_GOT			            = 1;

    public const int SEND_FOR_EACH		            = 0;
    public const int SEND_FOR_ALL		            = 1;
}
public static class ConstGacha
{
    /// <summary>
    /// Gacha types run from 1 to 11 without gaps. The BOX variants at 8 and 9 are types of their
    /// own, separate from SPECIAL (4) and DELUXE (6), not flags added to them.
    /// </summary>
    public const int TYPE_NORMAL				        = 1;
    public const int TYPE_PREMIUM				        = 2;
    public const int TYPE_BIG					        = 3;
    public const int TYPE_SPECIAL				        = 4;
    public const int TYPE_MIRACLE				        = 5;
    public const int TYPE_DELUXE				        = 6;
    public const int TYPE_MAGICAL				        = 7;
    public const int TYPE_BOX_SPECIAL			        = 8;
    public const int TYPE_BOX_DELUXE			        = 9;
    public const int TYPE_FEATURED				        = 10;
    public const int TYPE_PVP                           = 11;

    /// <summary>
    /// Above NONE the magical kinds alternate: odd values are rainbow and even values are gold.
    /// Each pair shares one rarity tier, so 5 and 6 are both super rare, and 7 and 8 are both super
    /// rare plus.
    /// </summary>
    public const int MAGICAL_NONE				        = 0;
    public const int MAGICAL_RARE_RAINBOW		        = 1;
    public const int MAGICAL_RARE_GOLD			        = 2;
    public const int MAGICAL_RARE_PLUS_RAINBOW	        = 3;
    public const int MAGICAL_RARE_PLUS_GOLD		        = 4;
    public const int MAGICAL_SUPER_RARE_RAINBOW	        = 5;
    public const int MAGICAL_SUPER_RARE_GOLD	        = 6;
    public const int MAGICAL_SUPER_RARE_PLUS_RAINBOW    = 7;
    public const int MAGICAL_SUPER_RARE_PLUS_GOLD       = 8;

    public const int SERVICE_NONE						        = 0; 	// 所持リソースで引く
    /// <summary>
    /// Every other service kind is nonzero, from 1 to 10, so a comparison with SERVICE_NONE is
    /// enough to separate them from the ordinary case.
    /// </summary>
    public const int SERVICE_PREMIUM_FIRST				        = 1; 
    public const int SERVICE_DAILY						        = 2; 
    public const int SERVICE_LUNCH						        = 3; 
    public const int SERVICE_DINNER						        = 4; 
    public const int SERVICE_LIMIT_DELUXE_GACHA_PACKAGE         = 5; 
    public const int SERVICE_BOX_SPECIAL_GACHA_PACKAGE 	        = 6; 
    // 魔法召喚(GachaMenu が引いた後にお知らせフラグを落とす種別)
    public const int SERVICE_MAGICAL_COIN				        = 7;
    /// <summary>
    /// The three magical point kinds, 8, 9 and 10, continue the block that starts at
    /// SERVICE_MAGICAL_COIN, so that whole block is the range 7 to 10.
    /// </summary>
    public const int SERVICE_MAGICAL_POINT_0			        = 8;
    public const int SERVICE_MAGICAL_POINT_1			        = 9;
    public const int SERVICE_MAGICAL_POINT				        = 10;

    // ガチャ売り切れ判定
    public const int SOLDOUT_NONE				        = 1;
    /// <summary>
    /// The sold-out results avoid 0: NONE is 1, OK is 2, and -1 flags an invalid count. An unset 0
    /// therefore matches none of them.
    /// </summary>
    public const int SOLDOUT_OK					        = 2;
    public const int SOLDOUT_INVALID_COUNT		        = -1;

    // 天井なし
    public const int NONE_ROLL_LIMIT			        = -1;

    // ラッキー箱有無
    public const int LUCKY_PACKAGE_ENABLE				= 1;
    /// <summary>
    /// Disable is 0 and enable is 1, which is the reverse of the order the lines appear in.
    /// </summary>
    public const int LUCKY_PACKAGE_DISABLE				= 0;

    /// <summary>
    /// A pickup user list holds at most 3 users.
    /// </summary>
    public const int GACHA_PICKUP_USER_LIST_MAX         = 3;

    // サポートボタン有効/無効
    public const int SUPPLY_BUTTON_ENABLE               = 1;
    /// <summary>
    /// This uses the same rule as the lucky package flag: 0 is off and 1 is on.
    /// </summary>
    public const int SUPPLY_BUTTON_DISABLE              = 0;
}
public static class ConstGemType
{
    /// <summary>
    /// Gem types start at 1, so 0 is not a gem type.
    /// </summary>
    public const int NORMAL						= 1;
    public const int RARE						= 2;
    public const int BONUS						= 3;
}
public static class ConstGimmick
{ 
    /// <summary>
    /// Gimmick types 1 to 3 and bomb effects 1 to 6 share numbers, so each must be kept in its own
    /// field.
    /// </summary>
    public const int TYPE_LUCKY_DAEMON		    = 1;
    public const int TYPE_BOMB				    = 2;
    public const int TYPE_BOMB_RANDOM		    = 3;

    /// <summary>
    /// Bomb effects run from 1 to 6 without gaps.
    /// </summary>
    public const int BOMB_EXPLOSION			    = 1;
    public const int BOMB_POISON			    = 2;
    public const int BOMB_DEADLY_POISON		    = 3;
    public const int BOMB_INSANITY			    = 4;
    public const int BOMB_SLEEP				    = 5;
    public const int BOMB_HALF_POWER		    = 6;
}
public static class ConstGrowType
{
    /// <summary>
    /// 0 means no growth type, and 1 to 3 go from fast to slow, so a larger value means slower
    /// growth.
    /// </summary>
    public const int NONE		            = 0;
    public const int FAST		            = 1;
    public const int NORMAL		            = 2;
    public const int SLOW		            = 3;
}
public static class ConstGuideImage
{
    /// <summary>
    /// Guide image IDs run from 1 to 14 without gaps. The display modes below reuse 1 and 2, so
    /// they belong in a separate field.
    /// </summary>
    public const int GACHA				= 1;		
    public const int SPECIAL_MISSION    = 2;
    public const int QUIZ				= 3;
    public const int FIRST_FRIEND		= 4;
    public const int REDIRECT			= 5;
    public const int GREETING_CARD		= 6;
    public const int SNS				= 7;
    public const int RAID_EVENT			= 8;
    public const int MIRACLE_GACHA		= 9;
    public const int HATSUTOMO_CAMP		= 10;
	public const int SHOP				= 11;
	public const int REDIRECT_IN_GAME	= 12;
	public const int FUSION				= 13;
    public const int PVP                = 14;

    public const int DISP_DEFAULT		= 1;
    public const int DISP_AUTO			= 2;
}
public static class ConstLesson
{
    /// <summary>
    /// Lesson states are short rather than int. They climb from 1 to 5 in the order new, read,
    /// cleared, finished, completed, so the states can be compared by size.
    /// </summary>
    public const short STATE_NEW			        = 1;    // 新規
    public const short STATE_READ			        = 2;    // 受領済み
    public const short STATE_CLEARED		        = 3;    // 達成済み
    public const short STATE_FINISHED		        = 4;    // 終了済み
    public const short STATE_COMPLETED		        = 5;    // 報酬受領済み

    public const int VIEW_NUM			            = 3;

    /// <summary>
    /// The start lesson has its own ID block at 101, apart from the task lessons, which run from
    /// 201 to 220 without gaps.
    /// </summary>
    public const int ID_START				        = 101;

    public const int ID_CLEAR_MISSION		        = 201;
    public const int ID_GET_GOLDCOIN		        = 202;
    public const int ID_USE_SKILL			        = 203;
    public const int ID_GET_BLUE_JEWEL		        = 204;
    public const int ID_GET_RED_JEWEL		        = 205;
    public const int ID_COMPLETE_MONSTERS	        = 206;
    public const int ID_DEFEAT_ENEMIES		        = 207;
    public const int ID_CLEAR_AREA			        = 208;
    public const int ID_COMPLETE_AREA_MONSTERS      = 209;
    public const int ID_MAKE_FRIENDS		        = 210;
    public const int ID_PLAY_GACHA			        = 211;
    public const int ID_REINFORCE			        = 212;
    public const int ID_EVOLUTION			        = 213;
    public const int ID_MAKE_FRIENDS_5		        = 214;
    public const int ID_GREETING			        = 215;
    public const int ID_REINFORCE_LV10              = 216;
    public const int ID_REINFORCE_LV20              = 217;
    public const int ID_ANSWER_QUIZ                 = 218;
    public const int ID_REGISTER_SNS                = 219;
    public const int ID_REGISTER_BACKUP             = 220;
}
public static class ConstLogin
{
    /// <summary>
    /// 0 means no device, and the three platforms take 1 to 3.
    /// </summary>
    public const int DEVICE_TYPE_NONE			        = 0;
    public const int DEVICE_TYPE_IOS			        = 1;
    public const int DEVICE_TYPE_ANDROID		        = 2;
    public const int DEVICE_TYPE_WINDOWS		        = 3;
}
public static class ConstMission
{
    // ミッション種別
    public const int TYPE_NORMAL		                = 1;
    public const int TYPE_SPECIAL				        = 2;
    public const int TYPE_RAID					        = 3;	// ミッション種別3 : レイドイベント or パーティーミッション
    /// <summary>
    /// TYPE_PARTY equals TYPE_RAID at 3, so the mission type alone cannot tell a raid from a party
    /// mission. A switch also cannot list both as case labels, because C# rejects duplicate case
    /// values.
    /// </summary>
    public const int TYPE_PARTY					        = 3;
    public const int TYPE_PVP                           = 4;

    // ボーナス種別
    public const int BONUS_NONE					        = 0;
    /// <summary>
    /// Mission bonus kinds: 0 is none, 1 and 2 double EXP or gold coins, and 3 halves stamina.
    /// </summary>
    public const int BONUS_EXP_DOUBLE			        = 1;
    public const int BONUS_GOLD_COIN_DOUBLE	            = 2;
    public const int BONUS_STAMINA_HALF			        = 3;
    
    // 攻撃相手への祝福スキル発動判定
    public const int ENEMYSKILL_OFF				        = 0;
    /// <summary>
    /// Off is 0 and on is 1.
    /// </summary>
    public const int ENEMYSKILL_ON				        = 1;

    /// <summary>
    /// Raid bits take positions 0 to 3 and party bits take 4 and 5 of the same field, so all six
    /// fit in the low byte. For example, position 5 is mask 1 &lt;&lt; 5 = 32.
    /// </summary>
    public const int BIT_RAID_OPEN				        = 0;	// レイドイベント開催中
    public const int BIT_RAID_BATTLE			        = 1;
    public const int BIT_RAID_BONUS				        = 2;	// レイドイベントボーナス配布中(開催期間を過ぎていても、プレゼントが無くなるまでは参加可能)
    public const int BIT_RAID_EXISTS			        = 3;    // フレンドの中にレイドに参加するフレンドがいるか
    public const int BIT_PARTY_OPEN				        = 4;
    public const int BIT_PARTY_JOIN				        = 5;	// 参加中

    /// <summary>
    /// This is a second bit field, separate from the raid and party field above, since both start
    /// at 0. Positions 0 to 2 cover records and the encounter, 3 to 7 cover fever, and 8 covers the
    /// friend limit. The field therefore needs nine bits, with a top mask of 1 &lt;&lt; 8 = 256.
    /// </summary>
    public const int BIT_NEWRECORED_GC			        = 0;	// ゴールドコインが最高到達ゴールドコインを更新した
    public const int BIT_NEWRECORED_TIME		        = 1;	// クリアタイムが最短クリアタイムを更新した
    public const int BIT_FOUND_RAID				        = 2;	// レイドボスに遭遇した

	/// <summary>
	/// These fever bits are the ConstFever positions plus 3. For example, ConstFever.BIT_BONUS (4)
	/// lines up with BIT_FEVER_BONUS (7).
	/// </summary>
	public const int BIT_FEVER_EVENT					= 3;	// フィーバーイベント発生
	public const int BIT_FEVER_START					= 4;	// フィーバーイベント開始
	public const int BIT_FEVER_STATE					= 5;	// フィーバー発動中
	public const int BIT_FEVER_FRIEND					= 6;	// フィーバーフレンドゲージの配置が発生した
	public const int BIT_FEVER_BONUS					= 7;	// フィーバーボーナス配布(フィーバー中かつフレンドゲージ100％到達時)

    public const int BIT_FRIEND_MAX                     = 8;    // フレンド数がMAX
}

public static class ConstMonsterSizeType
{
    /// <summary>
    /// 0 means no size, and 1 to 3 run from small to large.
    /// </summary>
    public const int NONE = 0;
    public const int SMALL = 1;
    public const int MIDDLE = 2;
    public const int LARGE = 3;
}
public static class ConstNotification
{
    public const int EVERY				                = 0;
    public const int ONCE				                = 1;
    public const int DAILY				                = 2;
}
public static class ConstPartyMission
{
    /// <summary>
    /// Room requests (1 to 3) and room states (1 and 2) start at 1. The mission and panel statuses
    /// below instead start at 0 as their OK value.
    /// </summary>
    public const int ROOM_REQUEST_JOIN			        = 1;
    public const int ROOM_REQUEST_LEAVE			        = 2;
    public const int ROOM_REQUEST_START			        = 3;

    public const int ROOM_STATUS_WAITING		        = 1;
    public const int ROOM_STATUS_STARTED		        = 2;

    /// <summary>
    /// OK is 0, so any nonzero mission status is one of the two non-OK cases.
    /// </summary>
    public const int MISSION_STATUS_OK			        = 0;
    public const int MISSION_STATUS_PLAYING_USER        = 1;
    public const int MISSION_STATUS_CLEARED				= 2;
  
    public const int PANEL_STATUS_OK					= 0;
    public const int PANEL_STATUS_USED					= 1;

    /// <summary>
    /// PANEL_CLOSE is -1, outside the 0 to 7 range of panel displays below, so it cannot be
    /// confused with PANEL_CURELAKE at 0.
    /// </summary>
    public const int PANEL_CLOSE						= -1;

    public const int PANEL_CURELAKE						= 0;
    public const int PANEL_CURELAKE_EMPTY				= 1;
    public const int PANEL_TREASURE_CLOSE				= 2;
    public const int PANEL_SEMIOPEN						= 3;
    public const int PANEL_TREASURE_OPEN				= 4;
    public const int PANEL_UPSTAIRS						= 5;
    public const int PANEL_DOWNSTAIRS					= 6;
    public const int PANEL_CLEAR						= 7;

    /// <summary>
    /// A room list holds at most 5 rooms.
    /// </summary>
    public const int ROOM_LIST_MAX                      = 5;
	 
    /// <summary>
    /// Panel type 0 means no panel, and the real types run from 1 to 11.
    /// </summary>
    public const int PANEL_TYPE_NONE                    = 0;

    public const int PANEL_TYPE_STAIRS					= 1;  // きざはし
    public const int PANEL_TYPE_EXT_TIME				= 2;  // 欠けた時空石
    public const int PANEL_TYPE_STAMINA_KIT				= 3;  // そらのろうそく
    public const int PANEL_TYPE_STAMINA_MEDICINE		= 4;  // キオクのしずく　　　　　
    public const int PANEL_TYPE_GUTS_MEDICINE			= 5;  // あけいろの砂
    public const int PANEL_TYPE_GOLD_COIN				= 6;  // ゴールドコイン
    public const int PANEL_TYPE_FRIEND_COIN				= 7;  // フレンドコイン
    public const int PANEL_TYPE_MONSTER                 = 8;  // モンスター
    public const int PANEL_TYPE_POWER_UP                = 9; // モンスター強化
    public const int PANEL_TYPE_HEALTH_BOOST            = 10; // ライフ回復
    public const int PANEL_TYPE_RARE_GEM_DROP           = 11; // レアジェムドロップ

    /// <summary>
    /// The count is the 11 real panel types plus NONE: 11 + 1 = 12. It can therefore size an array
    /// indexed by panel type from 0 to 11, and a new type must raise it.
    /// </summary>
    public const int PANEL_TYPE_MAX						= 12; // 通常パネルの種類数

    /// <summary>
    /// Search scope 0 is none, and 1 to 3 widen from local to friends to world.
    /// </summary>
    public const int SEARCH_TYPE_NONE			        = 0;

    public const int SEARCH_TYPE_LOCAL			        = 1;
    public const int SEARCH_TYPE_FRIEND			        = 2;
    public const int SEARCH_TYPE_WORLD			        = 3;

    /// <summary>
    /// Private is 1 and public is 2. The open and share requests are also 1 and 2, so these two
    /// pairs belong in separate fields.
    /// </summary>
    public const int ITEM_PRIVATE				        = 1;
    public const int ITEM_PUBLIC				        = 2;

    public const int REQUEST_OPEN				        = 1;
    public const int REQUEST_SHARE				        = 2;
}
public static class ConstRaidBoss
{
    /// <summary>
    /// Boss statuses run from 0 to 5. 0 is the enabled case, and 1 to 5 cover expiry, defeat, the
    /// two bonus steps and no attack.
    /// </summary>
    public const int STATUS_ENABLE				= 0;
    public const int STATUS_EXPIRED				= 1;
    public const int STATUS_DOWN				= 2;
    public const int STATUS_GET_BONUS			= 3;
    public const int STATUS_GOT_BONUS			= 4;
    public const int STATUS_NOT_ATTACKE			= 5;	// 期間中バトルをしていない(持ち込みモンスターがダウンしていない)

    /// <summary>
    /// The attack styles are 1 and 2, and no style uses 0.
    /// </summary>
    public const int ATTACK_PASSIVE				= 1;
    public const int ATTACK_AGGRESSIVE			= 2;

    public const int SHARE_NONE					= 0;	// シェア前
    public const int SHARE_OK					= 1;	// シェア済
    public const int SHARE_EMPTY				= 2;	// 聖なるクリスタルがなくてシェアできない

    /// <summary>
    /// The finish status for OK is 0, and the two expired cases are 1 and 2.
    /// </summary>
    public const int FINISH_STATUS_OK					= 0;
    public const int FINISH_STATUS_EXPIRED_ENABLE		= 1;
    public const int FINISH_STATUS_EXPIRED_DISABLE		= 2;
}
public static class ConstRankEventType
{
    public const int RANKING_EVENT_TYPE_RAID_BOSS       = 1;  //レイドボス
    public const int RANKING_EVENT_TYPE_MISSION         = 2;  //周年記念　スペシャルミッション
    public const int RANKING_EVENT_TYPE_PVP             = 3;  //周年記念　PVP
}
public static class ConstRarity
{
    /// <summary>
    /// Rarity ranks 1 to 14 come in pairs: each odd value is a base rank and the next even value is
    /// its plus form, as with RARE 5 and RARE_PLUS 6. The numbers rise with rank, so rarities can
    /// be compared by value.
    /// </summary>
    public const int NONE				                = 0;
    public const int NORMAL				                = 1;
    public const int NORMAL_PLUS		                = 2;
    public const int GREAT				                = 3;
    public const int GREAT_PLUS			                = 4;
    public const int RARE				                = 5;
    public const int RARE_PLUS			                = 6;
    public const int SUPER_RARE			                = 7;
    public const int SUPER_RARE_PLUS	                = 8;
    public const int ULTRA_RARE			                = 9;
    public const int ULTRA_RARE_PLUS	                = 10;
    public const int LEGEND_RARE		                = 11;
    public const int LEGEND_RARE_PLUS	                = 12;
    public const int GOD_RARE			                = 13;
    public const int GOD_RARE_PLUS		                = 14;
}
public static class ConstResourceType
{
    /// <summary>
    /// Resource kinds are grouped by hundreds: the 100s are currencies, the 200s medicines and
    /// tickets, the 300s kits and box space, 400 the gift card, the 500s further coins and the
    /// skill box, the 600s party items, then 900 and 1000. Each group has gaps, such as 204, 303,
    /// 503 and 504, so a loop over a range will hit unused values.
    /// </summary>
    public const int RAINBOW_COIN                = 100;
    public const int GOLD_COIN                   = 101;
    public const int PURPLE_COIN                 = 102;
    public const int FRIENDSHIP_COIN             = 103;
    public const int GIFT_COIN                   = 104;
    public const int FLOOR_POINT                 = 105;
    public const int PVP_COIN                    = 106;

    /// <summary>
    /// 110 and 111 sit beside the 100s currencies as two further rainbow coin kinds, FREE and
    /// CHARGE.
    /// </summary>
    public const int RAINBOW_COIN_FREE           = 110;
    public const int RAINBOW_COIN_CHARGE         = 111;

    public const int REVIVAL_MEDICINE            = 200;
    public const int STAMINA_MEDICINE            = 201;
    public const int GUTS_MEDICINE               = 202;
    public const int GACHA_TICKET                = 203;
    public const int MIRACLE_TICKET              = 205;
    public const int DELUXE_TICKET               = 206;

    public const int REVIVAL_KIT                 = 300;
    public const int STAMINA_KIT                 = 301;
    public const int GUTS_KIT                    = 302;
    public const int MONSTER_BOX_EXPAND          = 304;

    public const int GIFT_CARD                   = 400;

    public const int SILVER_COIN                 = 501;
    public const int CURE_COIN                   = 502;
    public const int SKILL_BOX                   = 505;

    public const int PARTY_POWER_UP              = 600;
    public const int PARTY_HEALTH_UP             = 601;
    public const int PARTY_RARE_GEM              = 602;
    public const int RAID_BOSS                   = 900;
    public const int YEN                         = 1000;
}
public static class ConstResultCode
{
    /// <summary>
    /// Success is 0 and every other code is negative, so any result below 0 is an error. System
    /// errors take -1000 to -1012. Feature errors start at -10000, with one block per feature, such
    /// as -10300 for friend requests or -16000 for party missions.
    /// </summary>
    public const int SYSTEM_OK							        = 0;
    public const int SYSTEM_ERROR						        = -1000;
    public const int SYSTEM_ERROR_DB					        = -1001;
    public const int SYSTEM_ERROR_BUSY					        = -1002;
    public const int SYSTEM_ERROR_BAD_VERSION			        = -1003;
    public const int SYSTEM_ERROR_MAINTENANCE			        = -1004;
    public const int SYSTEM_ERROR_LOGIN_FAILD			        = -1005;
    public const int SYSTEM_ERROR_BAN					        = -1006;
    public const int SYSTEM_ERROR_SESSION				        = -1007;		// php側ではコード定義されているが、未使用扱い。ただし、-1008との兼ね合いで値はそのまま維持する
    public const int SYSTEM_ERROR_MULTIPLE_REQUEST		        = -1008;
    public const int SYSTEM_ERROR_INVALID_COMMDN		        = -1009;
    public const int SYSTEM_ERROR_INVALID_PARAMETER		        = -1010;
    public const int SYSTEM_ERROR_CONNECTION			        = -1011;
    public const int SYSTEM_ERROR_BAD_DLC_VERSION		        = -1012;

    public const int COMMON_RESOURCE_SHORTAGES			        = -10000;
    public const int COMMON_MONSTER_FULL				        = -10001;
    public const int COMMON_RESOURCE_USED				        = -10002;

    public const int ROLL_GACHA_TIMEOUT					        = -10100;
    public const int ROLL_GACHA_SERVICE_TIMEOUT			        = -10101;
    public const int ROLL_GACHA_MONSTER_FULL			        = -10102;
    public const int ROLL_GACHA_MONSTER_EMPTY			        = -10103;
    public const int ROLL_GACHA_DELUXE_EMPTY			        = -10104;
    public const int ROLL_GACHA_EVENT_EMPTY				        = -10105;

    public const int SEARCH_USER_NOT_FOUND				        = -10200;

    public const int REQUEST_FRIEND_ERROR				        = -10300;
    public const int REQUEST_FRIEND_ALREADY_FRIEND		        = -10301;
    /// <summary>
    /// The friend request block skips -10302 and -10309, so it is not contiguous.
    /// </summary>
    public const int REQUEST_FRIEND_CANCELED			        = -10303;
    public const int REQUEST_FRIEND_REJECTED			        = -10304;
    public const int REQUEST_FRIEND_ALREADY_DELETED		        = -10305;
    public const int REQUEST_FRIEND_OVER				        = -10306;
    public const int REQUEST_FRIEND_OVER_MINE			        = -10307;
    public const int REQUEST_FRIEND_NOT_FOUND			        = -10308;
    public const int REQUEST_FRIEND_ALREADY_REQUESTED_MINE	    = -10310;
    public const int REQUEST_FRIEND_ALREADY_REQUESTED_OTHER	    = -10311;

    public const int RECEIVE_PRESENT_ERROR				        = -10400;
    public const int SELL_MONSTERS_ERROR				        = -10500;
    public const int REGISTERED_INVALID_NAME			        = -10601;

    public const int REINFORCE_SYNTHESIS_ERROR			        = -10700;
    public const int EVOLUTION_SYNTHESIS_ERROR			        = -10800;

    public const int BUY_SHOP_ITEM_ERROR				        = -10900;
    public const int BUY_SHOP_MONSTER_BOX_MAX			        = -10901;
    public const int BUY_SHOP_ITEM_MAX                          = -10902;

    public const int BUY_CAMPAIGN_SHOP_ITEM_ERROR		        = -11000;
    public const int BUY_CAMPAIGN_SHOP_ITEM_TIMEOUT		        = -11001;
    public const int BUY_CAMPAIGN_SHOP_ITEM_OVER		        = -11002;
    public const int BUY_CAMPAIGN_SHOP_INVALID_FIRST_PRICE      = -11003;

    public const int SNS_POST_ERROR						        = -11100;

    public const int GIFT_EVENT_NONE					        = -11200;
    public const int GIFT_EVENT_OUT_OF_DATE				        = -11201;
    public const int GIFT_EVENT_EMPTY_FRIEND			        = -11202;

    public const int BUY_SC_ERROR						        = -11300;
    public const int BUY_SC_DISABLED					        = -11301;

    public const int GET_QUIZ_LIST_NONE					        = -11400;

    public const int RAID_NOT_EQUAL_COIN_NUM			        = -12000;
    public const int RAID_ENEMY_DOWNED					        = -12001;
    public const int RAID_ENEMY_EXPIRED					        = -12002;
    public const int RAID_GET_BONUS_EXPIRED				        = -12003;

    public const int MISSION_EVENT_CLOSED				        = -13000;
    public const int MISSION_SPECIAL_CLOSED				        = -13001;
    public const int RANKING_EVENT_ENDED                        = -13002;

    public const int SWITCH_INVALID_PASSWORD			        = -14000;
    /// <summary>
    /// -14001 is not used between the two switch codes.
    /// </summary>
    public const int SWITCH_EQUAL_IDENTIFIER			        = -14002;

    public const int FRIENDGREETING_POST_ERROR			        = -15000;
    public const int FRIENDGREETING_EXPIRED_MESSAGE		        = -15001;
    public const int FRIENDGREETING_EMPTY_SEND_TARGET	        = -15002;

    public const int PARTY_MISSION_JOIN_OTHER_ROOM		        = -16000;
    public const int PARTY_MISSION_ROOM_SESSION_EXPIRED	        = -16001;
    public const int PARTY_MISSION_USED_ITEM_YET		        = -16002;
    public const int PARTY_MISSION_ROOM_GAME_EXPIRED	        = -16003;
    public const int PARTY_MISSION_ROOM_NOT_JOIN		        = -16004;
    public const int PARTY_MISSION_ROOM_IS_FULL			        = -16005;
    
    public const int PVP_OPPONENT_NOT_FOUND                     = -17001;
    public const int PVP_NO_ACTIVE_TEAM                         = -17002;
}
public static class ConstService
{
    /// <summary>
    /// Service kinds 1 to 3 buy revival, stamina and guts medicine.
    /// </summary>
    public const int BUY_REVIVAL_MEDICINE		                = 1;
    public const int BUY_STAMINA_MEDICINE		                = 2;
    public const int BUY_GUTS_MEDICINE			                = 3;
}
public static class ConstShop
{
    /// <summary>
    /// The limits are 500 for monster boxes and 999 for consumable items.
    /// </summary>
    public const int MAX_MONSTER_BOX                            = 500;
    public const int PRESENT_MONSTER_BOX                        = 10;

    public const int MAX_CONSUME_ITEM                           = 999;

    public const int ITEM_TYPE_CAMPAIGN                         = 1;
    public const int ITEM_TYPE_BEGINNER                         = 2;
}
public static class ConstSns
{
    public const int SNS_TYPE_TWITTER		                = 1;
    public const int SNS_TYPE_FACEBOOK		                = 2;

    /// <summary>
    /// The post reward of 1000 is 20 times the authorize reward of 50.
    /// </summary>
    public const int REWARD_AUTHORIZE		                = 50;
    public const int REWARD_POST			                = 1000;

    /// <summary>
    /// Post types run from 0 to 3, with start at 0.
    /// </summary>
    public const int POST_TYPE_START		                = 0;
    public const int POST_TYPE_NOTIFICATION	                = 1;
    public const int POST_TYPE_GACHA		                = 2;
    public const int POST_TYPE_MIRACLE_GACHA	            = 3;
}

public static class ConstSpecies
{
    /// <summary>
    /// Species take 1 to 5, and 0 means none.
    /// </summary>
    public const int NONE				                = 0;
    public const int DEMI_HUMAN			                = 1;	// 亜人種
    public const int BEAST				                = 2;	// 獣人種
    public const int HEAVEN				                = 3;	// 天族
    public const int HELL				                = 4;	// 悪魔族
    public const int DRAGON				                = 5;	// 龍族
}
public static class ConstStatusFlag
{
    /// <summary>
    /// Status flags run from 0 to 22 without gaps, and MAX is their count: 22 + 1 = 23. Because MAX
    /// sits one past the last flag, a new flag takes 23 and MAX must move to 24.
    /// </summary>
    public const int NOTIFICATION_REFLESH		        = 0;
    public const int NOTIFICATION_POPUP			        = 1;
    public const int LOGIN_BONUS				        = 2;
    public const int QUIZ						        = 3;
    public const int LESSON						        = 4;
    public const int PRESENT					        = 5;
    public const int FRIEND						        = 6;
    public const int GUIDE_IMAGE				        = 7;
    public const int TUTORIAL					        = 8;
    public const int LESSON_NEW					        = 9;
    public const int LESSON_CLEARED				        = 10;
    public const int GACHA_FREE					        = 11;
    public const int TICKER						        = 12;
    public const int FRIEND_GREETING			        = 13;
    public const int UPDATE_GACHA				        = 14;
    public const int UPDATE_SHOP				        = 15;
    public const int RECEIVE_ALL_PRESENT		        = 16;
    public const int PLAY_PARTY_MISSION			        = 17;
    public const int GIFT_OPEN					        = 18;
    public const int SALES_BEGINNER_PACK		        = 19;
    public const int RANKING_EVENT		                = 20;   // ランキングイベントが追加される
    public const int GACHA_TICKER		                = 21;
    public const int PVP_RESULTS                        = 22;
    public const int MAX						        = 23;
}
public static class ConstSynthesis
{
    /// <summary>
    /// The synthesis results go 1 for success and 2 for great success, and skill level tops out at
    /// 10.
    /// </summary>
    public const int SUCCESS                            = 1; // 成功
    public const int GREAT_SUCCESS                      = 2; // 大成功

    public const int SKILL_LV_MAX                        = 10;
}
public static class ConstTicker
{
    public const int TYPE_HOME  = 1;
    public const int TYPE_GACHA = 2;
}
public static class ConstTutorial
{
	/// <summary>
	/// The main tutorial steps run from 1 to 12 in play order.
	/// </summary>
	public const int TUTORIAL_01_START			= 1;
	public const int TUTORIAL_02_FIRST_MISSION	= 2;
	public const int TUTORIAL_03_PLAY			= 3;
	public const int TUTORIAL_04_HELPER			= 4;
	public const int TUTORIAL_05_BOSS			= 5;
	public const int TUTORIAL_06_LEADER			= 6;
	public const int TUTORIAL_07_FORMATION		= 7;
	public const int TUTORIAL_08_EVOLUTION		= 8;
	public const int TUTORIAL_09_SELECT			= 9;
	public const int TUTORIAL_10_SKILL			= 10;
	public const int TUTORIAL_11_GACHA			= 11;
	public const int TUTORIAL_12_END			= 12;

    /// <summary>
    /// The PvP steps start at 12, the same value as TUTORIAL_12_END, so step 12 is both the end of
    /// the main steps and the start of the PvP steps. The PvP steps then run to 19.
    /// </summary>
    public const int TUTORIAL_12_PVP_START = 12;
    public const int TUTORIAL_13_PVP_MONSTER_MENU = 13;
    public const int TUTORIAL_14_PVP_ENEMY_SKILLS = 14;
    public const int TUTORIAL_15_PVP_TEAM_TEST = 15;
    public const int TUTORIAL_16_PVP_EXPERIMENT1 = 16;
    public const int TUTORIAL_17_PVP_EXPERIMENT2 = 17;
    public const int TUTORIAL_18_PVP_MISSIONS = 18;
    public const int TUTORIAL_19_PVP_END = 19;
}
public static class ConstVersionType
{
    /// <summary>
    /// PACKAGE is 0 and DLC is 1.
    /// </summary>
    public const int PACKAGE                     = 0;
    public const int DLC                         = 1;
}
