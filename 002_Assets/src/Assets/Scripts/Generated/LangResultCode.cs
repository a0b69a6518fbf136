/*
 * Maps integer result codes to message keys that begin with "$_". CreateTable fills the shared
 * static dictionary once, and get looks a code up, returning an empty string for any code not in
 * the table. data starts null, so get must not run before CreateTable, because ContainsKey on null
 * throws NullReferenceException. The keys carry the same "$_" prefix that
 * StaticMessage.IsMessageKey checks, so they can be passed to StaticMessage.GetMessage to get
 * display text.
 */
using System;
using System.Collections.Generic;

//------------------------------------------------
// Lang
//
public class LangResultCode {
	/// <summary>
	/// Public and static, so any code can read, replace or clear it. If it is cleared to zero
	/// entries, the next CreateTable call rebuilds it.
	/// </summary>
	public static Dictionary<int,string> data;
	/// <summary>
	/// Checks membership first, so an unknown code never throws KeyNotFoundException. For example,
	/// get(-10302) returns string.Empty because the friend-request codes skip from -10301 to
	/// -10303; -10309 and -14001 are also gaps.
	/// </summary>
	public static string get( int key ){
		if( ! data.ContainsKey(key) ){
			// 未定義.
			return string.Empty;
		}
		return data[key];
	}
	//------------------------------------------------
	//
	public static void CreateTable(){
		// A non-null dictionary with at least one entry counts as built, so repeated calls keep
		// the existing dictionary and return early.
		if( data != null && 0 < data.Count )
			return;
		// Entries go into a local dictionary and are published only at the end. If an Add throws,
		// data keeps its previous value. Dictionary.Add throws ArgumentException on a duplicate
		// key, so adding an existing code a second time makes the whole build fail.
		Dictionary<int,string> table = new Dictionary<int,string>();
		// 0 is the only non-negative code. Codes -1000 to -1012 map to $_SYSTEM_ keys. Below
		// -10000, each hundred block shares a key prefix; for example, -10300 to -10311 are all
		// $_REQUEST_FRIEND_ keys and -16000 to -16005 are all $_PARTY_MISSION_ keys.
		table.Add( 0, "$_SYSTEM_OK" );
		table.Add( -1000, "$_SYSTEM_ERROR" );
		table.Add( -1001, "$_SYSTEM_ERROR_DB" );
		table.Add( -1002, "$_SYSTEM_ERROR_BUSY" );
		table.Add( -1003, "$_SYSTEM_ERROR_BAD_VERSION" );
		table.Add( -1004, "$_SYSTEM_ERROR_MAINTENANCE" );
		table.Add( -1005, "$_SYSTEM_ERROR_LOGIN_FAILD" );
		table.Add( -1006, "$_SYSTEM_ERROR_BAN" );
		table.Add( -1007, "$_SYSTEM_ERROR_SESSION" );
		table.Add( -1008, "$_SYSTEM_ERROR_MULTIPLE_REQUEST" );
		table.Add( -1009, "$_SYSTEM_ERROR_INVALID_COMMDN" );
		table.Add( -1010, "$_SYSTEM_ERROR_INVALID_PARAMETER" );
		table.Add( -1011, "$_SYSTEM_ERROR_CONNECTION" );
		table.Add( -1012, "$_SYSTEM_ERROR_BAD_DLC_VERSION" );
		table.Add( -10000, "$_COMMON_RESOURCE_SHORTAGES" );
		table.Add( -10001, "$_COMMON_MONSTER_FULL" );
		table.Add( -10002, "$_COMMON_RESOURCE_USED" );
		table.Add( -10100, "$_ROLL_GACHA_TIMEOUT" );
		table.Add( -10101, "$_ROLL_GACHA_SERVICE_TIMEOUT" );
		table.Add( -10102, "$_ROLL_GACHA_MONSTER_FULL" );
		table.Add( -10103, "$_ROLL_GACHA_MONSTER_EMPTY" );
		table.Add( -10104, "$_ROLL_GACHA_DELUXE_EMPTY" );
		table.Add( -10105, "$_ROLL_GACHA_EVENT_EMPTY" );
		table.Add( -10200, "$_SEARCH_USER_NOT_FOUND" );
		table.Add( -10300, "$_REQUEST_FRIEND_ERROR" );
		table.Add( -10301, "$_REQUEST_FRIEND_ALREADY_FRIEND" );
		table.Add( -10303, "$_REQUEST_FRIEND_CANCELED" );
		table.Add( -10304, "$_REQUEST_FRIEND_REJECTED" );
		table.Add( -10305, "$_REQUEST_FRIEND_ALREADY_DELETED" );
		table.Add( -10306, "$_REQUEST_FRIEND_OVER" );
		table.Add( -10307, "$_REQUEST_FRIEND_OVER_MINE" );
		table.Add( -10308, "$_REQUEST_FRIEND_NOT_FOUND" );
		table.Add( -10310, "$_REQUEST_FRIEND_ALREADY_REQUESTED_MINE" );
		table.Add( -10311, "$_REQUEST_FRIEND_ALREADY_REQUESTED_OTHER" );
		table.Add( -10400, "$_RECEIVE_PRESENT_ERROR" );
		table.Add( -10500, "$_SELL_MONSTERS_ERROR" );
		table.Add( -10601, "$_REGISTERED_INVALID_NAME" );
		table.Add( -10700, "$_REINFORCE_SYNTHESIS_ERROR" );
		table.Add( -10800, "$_EVOLUTION_SYNTHESIS_ERROR" );
		table.Add( -10900, "$_BUY_SHOP_ITEM_ERROR" );
		table.Add( -10901, "$_BUY_SHOP_MONSTER_BOX_MAX" );
		table.Add( -10902, "$_BUY_SHOP_ITEM_MAX" );
		table.Add( -11000, "$_BUY_CAMPAIGN_SHOP_ITEM_ERROR" );
		table.Add( -11001, "$_BUY_CAMPAIGN_SHOP_ITEM_TIMEOUT" );
		table.Add( -11002, "$_BUY_CAMPAIGN_SHOP_ITEM_OVER" );
		table.Add( -11003, "$_BUY_CAMPAIGN_SHOP_INVALID_FIRST_PRICE" );
		table.Add( -11100, "$_SNS_POST_ERROR" );
		table.Add( -11200, "$_GIFT_EVENT_NONE" );
		table.Add( -11201, "$_GIFT_EVENT_OUT_OF_DATE" );
		table.Add( -11202, "$_GIFT_EVENT_EMPTY_FRIEND" );
		table.Add( -11300, "$_BUY_SC_ERROR" );
		table.Add( -11301, "$_BUY_SC_DISABLED" );
		table.Add( -11400, "$_GET_QUIZ_LIST_NONE" );
		table.Add( -12000, "$_RAID_NOT_EQUAL_COIN_NUM" );
		table.Add( -12001, "$_RAID_ENEMY_DOWNED" );
		table.Add( -12002, "$_RAID_ENEMY_EXPIRED" );
		table.Add( -12003, "$_RAID_GET_BONUS_EXPIRED" );
		table.Add( -13000, "$_MISSION_EVENT_CLOSED" );
		table.Add( -13001, "$_MISSION_SPECIAL_CLOSED" );
		table.Add( -13002, "$_RANKING_EVENT_ENDED" );
		table.Add( -14000, "$_SWITCH_INVALID_PASSWORD" );
		table.Add( -14002, "$_SWITCH_EQUAL_IDENTIFIER" );
		table.Add( -15000, "$_FRIENDGREETING_POST_ERROR" );
		table.Add( -15001, "$_FRIENDGREETING_EXPIRED_MESSAGE" );
		table.Add( -15002, "$_FRIENDGREETING_EMPTY_SEND_TARGET" );
		table.Add( -16000, "$_PARTY_MISSION_JOIN_OTHER_ROOM" );
		table.Add( -16001, "$_PARTY_MISSION_ROOM_SESSION_EXPIRED" );
		table.Add( -16002, "$_PARTY_MISSION_USED_ITEM_YET" );
		table.Add( -16003, "$_PARTY_MISSION_ROOM_GAME_EXPIRED" );
		table.Add( -16004, "$_PARTY_MISSION_ROOM_NOT_JOIN" );
		table.Add( -16005, "$_PARTY_MISSION_ROOM_IS_FULL" );
		table.Add( -17001, "$_PVP_OPPONENT_NOT_FOUND" );
		table.Add( -17002, "$_PVP_TEAM_NEEDED" );
		// Assigned only after every Add has succeeded, so readers never see a dictionary that is
		// only partly filled.
		data = table;
	}
}
