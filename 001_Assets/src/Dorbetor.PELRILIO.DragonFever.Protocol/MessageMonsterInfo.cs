/*
 * Converts the record of one owned monster, nine numeric fields, between typed properties and a
 * Hashtable. FromObject fills a zeroed instance, taking only double values and casting Id and
 * GotAt to long and the rest to int. ToObject writes each property back under its snake_case key.
 * MessageMissionGetMonsterInfo embeds this class under its "monster" key.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMonsterInfo : BaseMessage
	{
		public MessageMonsterInfo()
		{
			this.Id = 0L;
			this.MonsterId = 0;
			this.Level = 0;
			this.Exp = 0;
			this.SkillLevel = 0;
			this.SellPrice = 0;
			this.LeaderSkillId = 0;
			this.LeaderSkillEffect = 0;
			this.GotAt = 0L;
		}

		/// <summary>
		/// The full constructor stores each argument unchanged, with no range checks on level, exp
		/// or price.
		/// </summary>
		public MessageMonsterInfo(long id, int monsterId, int level, int exp, int skillLevel, int sellPrice, int leaderSkillId, int leaderSkillEffect, long gotAt)
		{
			this.Id = id;
			this.MonsterId = monsterId;
			this.Level = level;
			this.Exp = exp;
			this.SkillLevel = skillLevel;
			this.SellPrice = sellPrice;
			this.LeaderSkillId = leaderSkillId;
			this.LeaderSkillEffect = leaderSkillEffect;
			this.GotAt = gotAt;
		}

		public override string MessageName
		{
			get { return "monster_info"; }
		}

		public long Id { get; set; }

		public int MonsterId { get; set; }

		public int Level { get; set; }

		public int Exp { get; set; }

		public int SkillLevel { get; set; }

		public int SellPrice { get; set; }

		public int LeaderSkillId { get; set; }

		public int LeaderSkillEffect { get; set; }

		public long GotAt { get; set; }

		public static MessageMonsterInfo FromObject(Hashtable rootObject)
		{
			MessageMonsterInfo ret = new MessageMonsterInfo();
			// Id arrives as a double, which holds integers exactly only up to 2^53, so larger ids
			// lose precision before the cast to long.
			if (rootObject.ContainsKey("id") && rootObject["id"] is double) {
				ret.Id = (long)((double)rootObject["id"]);
			}
			if (rootObject.ContainsKey("monster_id") && rootObject["monster_id"] is double) {
				ret.MonsterId = (int)((double)rootObject["monster_id"]);
			}
			if (rootObject.ContainsKey("level") && rootObject["level"] is double) {
				ret.Level = (int)((double)rootObject["level"]);
			}
			if (rootObject.ContainsKey("exp") && rootObject["exp"] is double) {
				ret.Exp = (int)((double)rootObject["exp"]);
			}
			if (rootObject.ContainsKey("skill_level") && rootObject["skill_level"] is double) {
				ret.SkillLevel = (int)((double)rootObject["skill_level"]);
			}
			if (rootObject.ContainsKey("sell_price") && rootObject["sell_price"] is double) {
				ret.SellPrice = (int)((double)rootObject["sell_price"]);
			}
			if (rootObject.ContainsKey("leader_skill_id") && rootObject["leader_skill_id"] is double) {
				ret.LeaderSkillId = (int)((double)rootObject["leader_skill_id"]);
			}
			if (rootObject.ContainsKey("leader_skill_effect") && rootObject["leader_skill_effect"] is double) {
				ret.LeaderSkillEffect = (int)((double)rootObject["leader_skill_effect"]);
			}
			// got_at is read as a long like id, so it is not limited to int range; e.g. 1.5E10
			// becomes 15000000000.
			if (rootObject.ContainsKey("got_at") && rootObject["got_at"] is double) {
				ret.GotAt = (long)((double)rootObject["got_at"]);
			}
			return ret;
		}

		/// <summary>
		/// Id and GotAt are stored as boxed long and the others as boxed int, so these value types
		/// differ from the doubles FromObject accepts.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("id", this.Id);
			ret.Add("monster_id", this.MonsterId);
			ret.Add("level", this.Level);
			ret.Add("exp", this.Exp);
			ret.Add("skill_level", this.SkillLevel);
			ret.Add("sell_price", this.SellPrice);
			ret.Add("leader_skill_id", this.LeaderSkillId);
			ret.Add("leader_skill_effect", this.LeaderSkillEffect);
			ret.Add("got_at", this.GotAt);
			return ret;
		}
	}
}
