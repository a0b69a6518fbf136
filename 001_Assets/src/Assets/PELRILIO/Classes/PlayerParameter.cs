/*
 * Keeps the player's latest status, stamina, guts, fever and resource counts taken from server
 * responses, and exposes them as properties for the rest of the game. Each Setup overload stores
 * one kind of response. The properties then read from whatever was stored last, so those backed by
 * playerStatus, stamina or guts need their matching Setup first. Resource counts sit in a
 * dictionary keyed by resource type and are read through GetNumResources. Update derives the rank
 * experience figures from the data tables and needs the status response to be set. Setup() with no
 * arguments fills in dummy data by calling the same overloads.
 */
using System.Collections.Generic;
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class PlayerParameter
{
	/// <summary>コインの最大値</summary>
	private const int CoinMax = 9999999;
	
	/// <summary>プレイヤー情報</summary>
	private MessageGetPlayerStatusResponse playerStatus;

	/// <summary>アクションステータス</summary>
	private MessageGetPlayerActionStatusResponse playerActionStatus;

	/// <summary>フィーバー情報</summary>
	private MessageGetFeverStatusResponse playerFeverStatus;

	/// <summary>スタミナ情報</summary>
	private MessageActionResourceInfo stamina;

	/// <summary>ガッツ情報</summary>
	private MessageActionResourceInfo guts;
	
	/// <summary>リソース情報</summary>
	private Dictionary<int, MessageResourceInfo> resources = new Dictionary<int, MessageResourceInfo>();
	
	/// <summary>プレイヤー名</summary>
	public string DisplayName { get { return playerStatus != null ? playerStatus.Name : null; } }
	
	/// <summary>ランク</summary>
	public int Rank { get { return playerStatus.Rank; } }
	
	/// <summary>経験値</summary>
	public int Exp { get { return playerStatus.Exp; } }
	
	/// <summary>スタミナ全回復までの時間(秒)</summary>
	public int StaminaAllRecoverySec { get { return stamina.AllRecoverySec; } }

	/// <summary>スタミナ1回復までの時間(秒)</summary>
	public int StaminaOneRecoverySec { get { return stamina.OneRecoverySec; } }

	/// <summary>現在のスタミナ</summary>
	public int Stamina { get { return stamina.NowNum; } set { stamina.NowNum = value; } }
	
	/// <summary>スタミナの最大値</summary>
	public int StaminaMax { get { return stamina.MaxNum; } }
	
	/// <summary>ガッツ全回復までの時間(秒)</summary>
	public int GutsAllRecoverySec { get { return guts.AllRecoverySec; } }

	/// <summary>ガッツ1回復までの時間(秒)</summary>
	public int GutsOneRecoverySec { get { return guts.OneRecoverySec; } }

	/// <summary>現在のガッツ</summary>
	public int Guts { get { return guts.NowNum; } set { guts.NowNum = value; } }
	
	/// <summary>ガッツの最大値</summary>
	public int GutsMax { get { return guts.MaxNum; } }

	/// <summary>にじ(プレミアム)</summary>
	public int RainbowCoin { get { return GetNumResources(ConstResourceType.RAINBOW_COIN); } }
	
	/// <summary>きん</summary>
	public int GoldCoin { get { return GetNumResources(ConstResourceType.GOLD_COIN); } }

	/// <summary>むらさき</summary>
	public int PurpleCoin { get { return GetNumResources(ConstResourceType.PURPLE_COIN); } }

	/// <summary>ランキングコイン</summary>
	public int PvpCoin { get { return GetNumResources(ConstResourceType.PVP_COIN); } }
	
	/// <summary>友情</summary>
	public int FriendshipCoin { get { return GetNumResources(ConstResourceType.FRIENDSHIP_COIN); } }

	/// <summary>召喚券</summary>
	public int GachaTicket { get { return GetNumResources(ConstResourceType.GACHA_TICKET); } }

	/// <summary>うちゅう召喚券</summary>
	public int MiracleTicket { get { return GetNumResources(ConstResourceType.MIRACLE_TICKET); } }

	/// <summary>でらっくす召喚券</summary>
	public int DeluxeTicket { get { return GetNumResources(ConstResourceType.DELUXE_TICKET); } }

	/// <summary>復活薬</summary>
	public int RevivalMedicine { get { return GetNumResources(ConstResourceType.REVIVAL_MEDICINE); } }

	/// <summary>ガッツ回復薬</summary>
	public int GutsMedicine { get { return GetNumResources(ConstResourceType.GUTS_MEDICINE); } }

	/// <summary>スタミナ回復薬</summary>
	public int StaminaMedicine { get { return GetNumResources(ConstResourceType.STAMINA_MEDICINE); } }

	/// <summary>
	/// Looks up the rank table row for the current Rank on every read, so it reflects a rank change
	/// as soon as a new status response is set up.
	/// </summary>
	public int CostMax {
		get {
			DataPlayerRankRow playerRankData = DataTableUtility.GetPlayerRankData(Rank);
			return playerRankData.max_cost;
		}
	}

	public int MonsterBoxMax { get { return playerStatus.MaxMonsterBox; } }

	/// <summary>
	/// Set by the SNS Setup overload, or written directly through these setters.
	/// </summary>
	public bool IsTwitterEnable { get { return twitterEnableFlag; } set { twitterEnableFlag = value; } }
	public bool IsFacebookEnable { get { return facebookEnableFlag; } set { facebookEnableFlag = value; } }

	/// <summary>フィーバーイベント中</summary>
	public bool IsFeverEvent { get { return playerFeverStatus != null ? playerFeverStatus.IsFeverEvent == 1 : false; } }
	/// <summary>フィーバー中</summary>
	public bool IsFever { get { return playerFeverStatus != null ? playerFeverStatus.IsFever == 1 : false; } }
	
	/// <summary>PvP有効フラグ(ランク条件達成)</summary>
	public bool IsPvpEnable { get { return playerStatus != null && 0 < playerStatus.MaxPvpCost && 0 < playerStatus.MaxPvpRounds; } }
	/// <summary>PvPコスト最大値</summary>
	public int MaxPvpCost { get { return playerStatus != null ? playerStatus.MaxPvpCost : 0; } }
	/// <summary>PvP討伐可能回数最大値</summary>
	public int MaxPvpRounds { get { return playerStatus != null ? playerStatus.MaxPvpRounds : 0; } }
	
	/// <summary>広告バナー表示制御</summary>
	public bool ShowAds { get { return playerStatus != null && 0 < playerStatus.AdInterval; } }
	
	/// <summary>広告バナー更新間隔</summary>
	public int AdIternval { get { return playerStatus != null ? playerStatus.AdInterval : 0; } }

	/// <summary>
	/// Returns true when no fever response has been set up. Otherwise it is true only when
	/// elapsedSecond is strictly greater than Limit: with a Limit of 60, an elapsed 60 gives false
	/// and 61 gives true.
	/// </summary>
	public bool IsFeverTimeOver(long elapsedSecond) {
		if (playerFeverStatus != null) {
			return playerFeverStatus.Limit < elapsedSecond;
		}
		return true;
	}

	/// <summary>フィーバータイム経過時間(秒)</summary>
	public int FeverSec { get { return playerFeverStatus == null ? 0 : playerFeverStatus.FeverSec; } }
	/// <summary>フィーバー最大値</summary>
	public int FeverMaxSec { get { return playerFeverStatus == null ? 0 : playerFeverStatus.MaxSec; } }
	
	/// <summary>次のランクまで必要な残りの経験値</summary>
	public int NeedExp { get; private set; }
	
	/// <summary>現在のランクで獲得した経験値</summary>
	public int CurrentExp { get; private set; }
	
	/// <summary>
	/// Local clock times fixed when the action status is set up, found by adding the all-recovery
	/// seconds to DateTime.Now at that moment.
	/// </summary>
	public System.DateTime FullStaminaLocalTime { get; private set; }
	public System.DateTime FullGutsLocalTime { get; private set; }
	/// <summary>
	/// DateTime.Now at the moment the fever response was set up.
	/// </summary>
	public System.DateTime FeverResponseLocalTime { get; private set; }

	/// <summary>きれいにしたコイン表記(ステータスパネル用)</summary>
	public string GoldCoinString {
		get {
			int coin = GoldCoin;
			// Counts at or above CoinMax are capped at CoinMax and wrapped in red colour markup,
			// so 12,000,000 is shown as 9,999,999 in red. "#,0" adds group separators: 1234567
			// becomes "1,234,567" with a comma-grouping culture.
			if (CoinMax <= coin) {
				return "[#ff0000]" + CoinMax.ToString("#,0") + "[#]";
			}
			return coin.ToString("#,0");
		}
	}

	/// <summary>きれいにしたコイン表記(ステータスパネル用)</summary>
	public string RainbowCoinString {
		get {
			int coin = RainbowCoin;
			if (CoinMax <= coin) {
				return "[#ff0000]" + CoinMax.ToString("#,0") + "[#]";
			}
			return coin.ToString("#,0");
		}
	}
	
	private bool twitterEnableFlag = false;
	private bool facebookEnableFlag = false;
	
	/// <summary>常時更新が必要な数値を更新する</summary>
	public void Update()
	{
		// ランク経験値関連
	    int current_rank_allexp = DataTableUtility.GetExp(Rank, this);
	    // Treats GetExp as the total experience at which a rank starts. With 100 for this rank,
	    // 250 for the next and Exp 180, NeedExp is 150 and CurrentExp is 80. Both values are
	    // clamped so they never go below 0.
	    int next_rank_allexp = DataTableUtility.GetExp(Rank + 1, this);

	    NeedExp = Mathf.Max(0,next_rank_allexp - current_rank_allexp);
	    CurrentExp = Mathf.Max(0,Exp - current_rank_allexp);
	}
	
	/// <summary>ダミーデータでセットアップする</summary>
	public void Setup() {
		// Puts dummy values through the real Setup overloads, so the properties behave as they
		// would after live responses.
		SetupDummyPlayerData();
	}

	/// <summary>パラメータのレスポンスからデータを設定する</summary>
	public void Setup(MessageGetPlayerStatusResponse status) {
		playerStatus = status;
	}
	
	/// <summary>アクション関連のレスポンスからデータを設定する</summary>
	public void Setup(MessageGetPlayerActionStatusResponse actionStatus) {
		playerActionStatus = actionStatus;
		// The response must hold both a stamina entry and a guts entry, because the lines below
		// read the recovery seconds through these fields.
		stamina = playerActionStatus.ActionResources.Find(obj => obj.ActionResourceType == (int)ActionResourceType.Stamina);
		guts = playerActionStatus.ActionResources.Find(obj => obj.ActionResourceType == (int)ActionResourceType.Guts);
		
		// The full-recovery times count from when the response is applied locally, not from any
		// server timestamp.
		System.DateTime now = System.DateTime.Now;
		FullStaminaLocalTime = now.AddSeconds(StaminaAllRecoverySec);
		FullGutsLocalTime = now.AddSeconds(GutsAllRecoverySec);
	}

	/// <summary>リソース関連のレスポンスからデータを設定する</summary>
	public void Setup(MessageGetResourcesResponse resource) {
		// Entries are overwritten by ResType, so types missing from this response keep their
		// earlier counts. When one response repeats a type, the last entry wins.
		foreach (var r in resource.Resources) {
			resources[r.ResType] = r;
		}
	}
	
	/// <summary>SNS共有機能関連のレスポンスからデータを設定する</summary>
	public void Setup(MessageGetSnsStateResponse response) {
		// Only the value 1 counts as enabled.
		twitterEnableFlag = response.TwitterEnable == 1;
		facebookEnableFlag = response.FacebookEnable == 1;
	}

	/// <summary>フィーバー情報からデータを設定する</summary>
	public void Setup( MessageGetFeverStatusResponse response ) {
		playerFeverStatus = response;
		FeverResponseLocalTime = System.DateTime.Now;
	}

	/// <summary>ダミーのプレイヤーデータを設定する</summary>
	private void SetupDummyPlayerData() {
		// Gives counts only for rainbow and gold coins, so every other resource property reads 0
		// afterwards.
		var playerStatus = new MessageGetPlayerStatusResponse(0, 1, 0, 50, "Player1", false, 0, 0, 0);
		Setup(playerStatus);
		
		var actionResources = new List<MessageActionResourceInfo>();
		actionResources.Add(new MessageActionResourceInfo((int)ActionResourceType.Stamina, 100, 100, 0, 0));
		actionResources.Add(new MessageActionResourceInfo((int)ActionResourceType.Guts, 100, 100, 0, 0));

		var actionStatus = new MessageGetPlayerActionStatusResponse(0, actionResources);
		Setup(actionStatus);
		
		var resourceStatus = new List<MessageResourceInfo>();
		resourceStatus.Add(new MessageResourceInfo(ConstResourceType.RAINBOW_COIN, 100));
		resourceStatus.Add(new MessageResourceInfo(ConstResourceType.GOLD_COIN, 200));
		var resource = new MessageGetResourcesResponse(0, resourceStatus);
		Setup(resource);
	}

	/// <summary>リソースの数を取得する</summary>
	public int GetNumResources( int res_type ) {
		// A resource type that was never received reads as 0 rather than throwing.
		if (resources.ContainsKey(res_type)) {
			return resources[res_type].Num;
		}
		return 0;
	}
}
