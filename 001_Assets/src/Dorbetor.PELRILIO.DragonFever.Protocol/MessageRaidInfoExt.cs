namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	/// <summary>
	/// Raid state message with int, string and long fields. FromObject and ToObject use the same
	/// eleven keys.
	/// </summary>
	public class MessageRaidInfo : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo"/> class
        /// .
        /// </summary>
		public MessageRaidInfo()
		{
			BossId = 0;
			Status = 0;
			BossMonsterId = 0;
			BossLevel = 0;
			MaxHealth = 0;
			CurHealth = 0;
			Finder = string.Empty;
			StockPurpleCoin = 0;
			ChainCombo = 0;
			Limit = 0L;
			BonusGotAt = 0L;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRaidInfo"/> class
        /// .
        /// </summary>
		public MessageRaidInfo(int bossId, int status, int bossMonsterId, int bossLevel, int maxHealth, int curHealth, string finder, int stockPurpleCoin, int chainCombo, long limit, long bonusGotAt )
		{
			BossId = bossId;
			Status = status;
			BossMonsterId = bossMonsterId;
			BossLevel = bossLevel;
			MaxHealth = maxHealth;
			CurHealth = curHealth;
			Finder = finder;
			StockPurpleCoin = stockPurpleCoin;
			ChainCombo = chainCombo;
			Limit = limit;
			BonusGotAt = bonusGotAt;
		}

		/// <summary>
        /// Gets raid_info.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "raid_info";
			}
		}

		/// <summary>
        /// Gets or sets BossId.
        /// </summary>
		public int BossId { get; set; }
		/// <summary>
        /// Gets or sets Status.
        /// </summary>
		public int Status { get; set; }
		/// <summary>
        /// Gets or sets BossMonsterId.
        /// </summary>
		public int BossMonsterId { get; set; }
		/// <summary>
        /// Gets or sets BossLevel.
        /// </summary>
		public int BossLevel { get; set; }
		/// <summary>
        /// Gets or sets MaxHealth.
        /// </summary>
		public int MaxHealth { get; set; }
		/// <summary>
        /// Gets or sets CurHealth.
        /// </summary>
		public int CurHealth { get; set; }
		/// <summary>
        /// Gets or sets Finder.
        /// </summary>
		public string Finder { get; set; }
		/// <summary>
        /// Gets or sets StockPurpleCoin.
        /// </summary>
		public int StockPurpleCoin { get; set; }
		/// <summary>
        /// Gets or sets ChainCombo.
        /// </summary>
		public int ChainCombo { get; set; }
		/// <summary>
        /// Gets or sets Limit.
        /// </summary>
		public long Limit { get; set; }
		/// <summary>
        /// Gets or sets BonusGotAt.
        /// </summary>
		public long BonusGotAt { get; set; }

		/// <summary>
		/// Every field is optional. A key that is missing or holds the wrong type keeps the
		/// constructor default: 0, 0L or string.Empty. Doubles are truncated toward zero, so a
		/// cur_health of 1500.8 becomes 1500.
		/// </summary>
		public static MessageRaidInfo FromObject(Hashtable rootObject )
		{

			MessageRaidInfo msg = new MessageRaidInfo();

			if (rootObject.ContainsKey("boss_id") && rootObject["boss_id"] is double)
			{
				msg.BossId = (int)(double)rootObject["boss_id"];
			}
			if (rootObject.ContainsKey("status") && rootObject["status"] is double)
			{
				msg.Status = (int)(double)rootObject["status"];
			}
			if (rootObject.ContainsKey("boss_monster_id") && rootObject["boss_monster_id"] is double)
			{
				msg.BossMonsterId = (int)(double)rootObject["boss_monster_id"];
			}
			if (rootObject.ContainsKey("boss_level") && rootObject["boss_level"] is double)
			{
				msg.BossLevel = (int)(double)rootObject["boss_level"];
			}
			if (rootObject.ContainsKey("max_health") && rootObject["max_health"] is double)
			{
				msg.MaxHealth = (int)(double)rootObject["max_health"];
			}
			if (rootObject.ContainsKey("cur_health") && rootObject["cur_health"] is double)
			{
				msg.CurHealth = (int)(double)rootObject["cur_health"];
			}
			if (rootObject.ContainsKey("finder") && rootObject["finder"] is string)
			{
				msg.Finder = (string)rootObject["finder"];
			}
			if (rootObject.ContainsKey("stock_purple_coin") && rootObject["stock_purple_coin"] is double)
			{
				msg.StockPurpleCoin = (int)(double)rootObject["stock_purple_coin"];
			}
			if (rootObject.ContainsKey("chain_combo") && rootObject["chain_combo"] is double)
			{
				msg.ChainCombo = (int)(double)rootObject["chain_combo"];
			}
			if (rootObject.ContainsKey("limit") && rootObject["limit"] is double)
			{
				// Limit and BonusGotAt pass through double, which holds whole numbers exactly only
				// up to 2^53 (9007199254740992). Larger values arrive already rounded before the
				// long cast.
				msg.Limit = (long)(double)rootObject["limit"];
			}
			if (rootObject.ContainsKey("bonus_got_at") && rootObject["bonus_got_at"] is double)
			{
				msg.BonusGotAt = (long)(double)rootObject["bonus_got_at"];
			}
			return msg;
		}

		/// <summary>
		/// Ints and longs are stored as their own boxed types, so the "is double" checks in
		/// FromObject do not match them if this table is read back directly.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("boss_id", BossId);
			result.Add("status", Status);
			result.Add("boss_monster_id", BossMonsterId);
			result.Add("boss_level", BossLevel);
			result.Add("max_health", MaxHealth);
			result.Add("cur_health", CurHealth);
			// Finder can be null here if the constructor was given null.
			result.Add("finder", Finder);
			result.Add("stock_purple_coin", StockPurpleCoin);
			result.Add("chain_combo", ChainCombo);
			result.Add("limit", Limit);
			result.Add("bonus_got_at", BonusGotAt);
			return result;
		}

	}

}
