/*
 * Caches server response messages in memory by string key, each with a lifetime measured from when
 * it was stored. It also keeps a separate persistent store, gacha lists keyed by int, and static
 * properties for the player's data and current selections. Add stamps each entry with
 * DateTime.Now. Get returns whatever is stored without checking its age, so callers check Expired
 * first. SetExpired and Clear invalidate entries without removing them, after which Expired
 * reports them stale. All state is static and shared by the whole app.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;
using System;
using System.Collections.Generic;

public static class MessageCacheData
{	
	/// <summary>
	/// One cache slot: the message, the time it was stored and how many minutes it stays fresh.
	/// </summary>
	private class InnerData
	{
		public BaseMessage message;
		public DateTime dateTime;
		public double expiredMinutes;
	}

	public static int OpenTileNo = 0;

	/// <summary>
	/// Time-limited entries; Expired, SetExpired, GetDateTime and ClearAll read only this
	/// dictionary.
	/// </summary>
	private static Dictionary<string , InnerData>	innerData	= new Dictionary<string, InnerData>();
	/// <summary>
	/// Filled by AddPersistent. Expired, SetExpired and ClearAll never read this dictionary, so
	/// entries here stay until they are overwritten under the same key.
	/// </summary>
	private static Dictionary<string , InnerData>	innerDataPersistent	= new Dictionary<string, InnerData>();

	// 期限の短いものはここ
	private static readonly double defaultExpiredMinutes	= 10.0;

	// ガシャモンスター情報を記憶するためのテーブル 
	private static Dictionary<int , List<int>> gachaMonsterInfo	= new Dictionary<int , List<int>>();
	// ガシャモンスターカウントを記憶するためのテーブル
	private static Dictionary<int , List<int>> gachaMonsterCount	= new Dictionary<int , List<int>>();

//-- public interface -------------------------------//

	public static MessageGetMonstersResponse MyMonsters{ get; set; }

	public static MessageGetFormationResponse MyFormation{ get; set; }

	public static MessageAreaInfo SelectedArea{ get; set; }
	public static MessageMissionInfo SelectedMission{ get; set; }
	public static MessageRaidInfo SelectedRaidBoss{ get; set; }

	public static MessageHelperInfo Helper{ get; set; }

	public static System.DateTime CacheTime{ get; set; }

	public static MessageGetPartyMissionEventResponse PartyMissionEvent{ get; set; }
	public static MessageGetPartyMissionPanelResponse PartyMissionPanel{ get; set; }
	public static MessagePartyMapInfo TileInfo{ get; set; }

	public static int PartyMissionCurrentFloor { get; set; }

	/// <summary>
	/// Only SetRaidAttackTypeInfo assigns this, so it stays null until that method's first call.
	/// </summary>
	public static Dictionary<int, MessageRaidAttackTypeInfo> RaidAttackTypeInfo { get; private set; }

	public static MessageGetNotificationsResponse News { get; set; }

	public static MessageGetShopItemListResponse ShopListItems { get; set; }

	public static bool IsPlayPartyMission { get; set; }

	public static int PartyMissionSearchType { get; set; }

	public static int SelectedTeamIndex { get; set; }

	public static int SelectedNormalAreaPageIndex { get; set; }

	public static MessageGetLessonListResponse LessonList { get; set; }

	/// <summary>
	/// Returns true when the key is missing, its message is null, the clock reads earlier than the
	/// stored time, or more than expiredMinutes have passed. Example: an entry stored with the
	/// default 10 minutes and checked 4 minutes later gives diffMinutes 4 and is fresh; at 10.5
	/// minutes it is expired. Exactly reaching the limit still counts as fresh.
	/// </summary>
	public static bool Expired(string key)
	{
		if(!innerData.ContainsKey(key))
		{
			return true;
		}
		
		InnerData data = innerData[key];

		if(data.message == null)
		{
			return true;
		}

		DateTime currentDate = DateTime.Now;
		// A tick difference gives fractional minutes, so 90 seconds reads as 1.5.
		TimeSpan dateDiff = new TimeSpan(currentDate.Ticks - data.dateTime.Ticks);
		double diffMinutes = dateDiff.TotalMinutes;

		// 時間が過去へ戻されたり未来へ飛ばした場合は強制的に期限切れ扱いにする
		if(diffMinutes < 0)
		{
			return true;
		}

		if(diffMinutes > data.expiredMinutes)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Uses the 10-minute default lifetime.
	/// </summary>
	public static void Add(string key , BaseMessage m)
	{
		Add(key , m , defaultExpiredMinutes);
	}

	/// <summary>
	/// Re-adding an existing key reuses its slot and resets the stored time, so the lifetime
	/// restarts from now. Storing a null message creates an entry that Expired treats as stale.
	/// </summary>
	public static void Add(string key , BaseMessage m , double expiredMinutes)
	{
		if(innerData.ContainsKey(key))
		{
			InnerData data = innerData[key];
			data.message = m;
			data.dateTime = DateTime.Now;
			data.expiredMinutes = expiredMinutes;
		} else {
			InnerData data = new InnerData();
			data.message = m;
			data.dateTime = DateTime.Now;
			data.expiredMinutes = expiredMinutes;
			innerData.Add(key , data);
		}
	}

	/// <summary>
	/// Same insert-or-update as Add, but into the persistent store. It always records the default
	/// minutes, which Expired never reads.
	/// </summary>
	public static void AddPersistent(string key , BaseMessage m)
	{
		if(innerDataPersistent.ContainsKey(key))
		{
			InnerData data = innerDataPersistent[key];
			data.message = m;
			data.dateTime = DateTime.Now;
			data.expiredMinutes = defaultExpiredMinutes;
		} else {
			InnerData data = new InnerData();
			data.message = m;
			data.dateTime = DateTime.Now;
			data.expiredMinutes = defaultExpiredMinutes;
			innerDataPersistent.Add(key , data);
		}
	}

	/// <summary>
	/// Returns null when the key is absent or the stored message is not of the requested type. It
	/// does not check age, so pair it with Expired.
	/// </summary>
	public static Type Get<Type>(string key) where Type : BaseMessage
	{
		if(innerData.ContainsKey(key))
		{
			InnerData data = innerData[key];
			return data.message as Type;
		}

		return null;
	}

	/// <summary>
	/// Like Get, but reads the persistent store.
	/// </summary>
	public static Type GetPersistent<Type>(string key) where Type : BaseMessage
	{
		if(innerDataPersistent.ContainsKey(key))
		{
			InnerData data = innerDataPersistent[key];
			return data.message as Type;
		}
		
		return null;
	}

	/// <summary>
	/// Falls back to DateTime.Now for an unknown key, so a missing entry looks freshly stored to
	/// any caller comparing times.
	/// </summary>
	public static DateTime GetDateTime(string key)
	{
		if(innerData.ContainsKey(key))
		{
			return innerData[key].dateTime;
		}

		return DateTime.Now;
	}

	/// <summary>
	/// Setting the lifetime to 0 makes any later check with positive elapsed time report expired,
	/// while Get can still read the message. Unknown keys are ignored.
	/// </summary>
	public static void SetExpired(string key)
	{
		if(innerData.ContainsKey(key))
		{
			InnerData data = innerData[key];
			data.expiredMinutes = 0;
		}
	}

	/// <summary>
	/// Drops every time-limited message but keeps the keys and timestamps, so Expired then returns
	/// true and Get returns null for each. The persistent store is left untouched.
	/// </summary>
	private static void ClearAll()
	{
		foreach(InnerData data in innerData.Values)
		{
			data.message = null;
		}
	}

// 個別の情報であればここに集約する。
	public static class Key
	{
		public static readonly string Book				= "keyBook";
		public static readonly string Gacha				= "keyGacha";
		public static readonly string MagicalGacha		= "keyMagicalGacha";
        public static readonly string BoxGacha		    = "keyBoxGacha";
		public static readonly string Shop				= "keyShop";
		public static readonly string ScCharge			= "keyScCharge";
		public static readonly string Mission			= "keyMission";
		public static readonly string Helpers			= "keyHelpers";
		public static readonly string News				= "keyNews";
		public static readonly string GuideImage		= "keyGuideImage";
		public static readonly string FriendGreeting	= "greetingFriend";
		public static readonly string FriendGreetingMsg	= "greetingMessage";
		public static readonly string FriendList		= "friendList";
		public static readonly string FriendGreetingRev	= "greetingFriendRev";
		public static readonly string SynthesisEvent	= "synthesisevent";
		public static readonly string EventMonster		= "eventMonster";
		public static readonly string TickerHome		= "tickerHome";
		public static readonly string TickerGacha		= "tickerGacha";
		public static readonly string Summon			= "summon";
		public static readonly string Lessons			= "lessons";
		public static readonly string PvpMissions		= "pvpMissions";
	}

	/// <summary>
	/// Returns the percentage of obtainable monsters collected across an area's missions, truncated
	/// to an int. Example: two missions with GetMonsterMax 4 and 2 give a denominator of 5 + 3 = 8;
	/// with 6 collected, 6 / 8 * 100 = 75. Returns 0 when nothing is collected or the area has no
	/// missions.
	/// </summary>
	public static int GetMonsterCompleteRatio(MessageAreaInfo info)
	{
		int getMonsterMaxCnt = 0;
		int getMonsterToCnt = 0;

		foreach(MessageMissionInfo current in info.Missions)
		{
			getMonsterMaxCnt += current.GetMonsterMax + 1; // 初回はヒモ付かないため これがないとゲームクリアしても 100% にならない
			getMonsterToCnt += current.GetMonsters.Count;
		}
		
		if(getMonsterMaxCnt > 0 && getMonsterToCnt > 0)
		{
			return (int)(((float)getMonsterToCnt / (float)getMonsterMaxCnt) * 100);
		}

		return 0;
	}

	/// <summary>
	/// An area with no missions counts as completed, since the loop finds nothing uncleared.
	/// </summary>
	public static bool IsAreaCompleted(MessageAreaInfo info)
	{
		foreach(MessageMissionInfo current in info.Missions)
		{
			if(current.IsCleared == 0)
			{
				return false;
			}
		}

		return true;
    }

    /// <summary>
    /// Creates the map on first use and then overwrites entries by AttackType. A later response
    /// replaces the types it lists and leaves the types it omits in place.
    /// </summary>
    public static void SetRaidAttackTypeInfo(MessageGetRaidListResponse response)
    {
        if (RaidAttackTypeInfo == null)
        {
            RaidAttackTypeInfo = new Dictionary<int, MessageRaidAttackTypeInfo>();
        }
        foreach (MessageRaidAttackTypeInfo attack in response.AttackTypes)
        {
            RaidAttackTypeInfo[attack.AttackType] = attack;
        }
    }

	public static void Clear()
	{
		ClearAll();
	}

	/// <summary>
	/// Resets only SelectedNormalAreaPageIndex, to -1; every other cached value is left as it was.
	/// </summary>
	public static void OnApplicationBegin()
	{
		SelectedNormalAreaPageIndex = -1;
	}

// ガシャのモンスター情報系

	public static bool ExpiredGachaMonsterInfo(int key)
	{
		// Here expired only means nothing is stored for the key. There is no time limit, and a
		// stored null list also reads as expired.
		List<int> info = GetGachaMonsterInfo(key);

		if(info != null)
		{
            return false;
		}

        return true;
    }

	public static List<int> GetGachaMonsterInfo(int key)
	{
		if(gachaMonsterInfo.ContainsKey(key))
		{
			return gachaMonsterInfo[key];
		}

		return null;
	}

	/// <summary>
	/// Stores the caller's list reference as given, so later changes to that list show up in the
	/// cache.
	/// </summary>
	public static void SetGachaMonsterInfo(int key , List<int> info)
	{
		if(gachaMonsterInfo.ContainsKey(key))
		{
			gachaMonsterInfo[key] = info;
		}else{
			gachaMonsterInfo.Add(key, info);
		}
	}

// ガシャのモンスター情報　ここまで

// ガシャのモンスター情報系 花束カウンター用

    public static bool ExpiredGachaMonsterCount(int key)
    {
        // Same presence-only check as ExpiredGachaMonsterInfo, applied to the count table.
        List<int> info = GetGachaMonsterCount(key);

        if(info != null)
        {
            return false;
        }

        return true;
    }

	public static List<int> GetGachaMonsterCount(int key)
	{
		if(gachaMonsterCount.ContainsKey(key))
		{
			return gachaMonsterCount[key];
		}
		
		return null;
	}
	
	public static void SetGachaMonsterCount(int key , List<int> info)
	{
		if(gachaMonsterCount.ContainsKey(key))
		{
			gachaMonsterCount[key] = info;
		}else{
			gachaMonsterCount.Add(key, info);
		}
	}

// ガシャのモンスター情報　ここまで


// イベントモンスター判定
    public static bool IsEventMonster(int monsterid)
    {
        // Reads the cached event-monster response without checking its age, so a stale entry still
        // answers. With no entry or an empty list the result is false.
        MessageGetRankingEventMonsterResponse eventMonster = Get<MessageGetRankingEventMonsterResponse>(Key.EventMonster);
        if (eventMonster != null && eventMonster.Monsters.Count > 0)
        {
            return eventMonster.Monsters.Contains(monsterid);
        }
        return false;
    }
}
