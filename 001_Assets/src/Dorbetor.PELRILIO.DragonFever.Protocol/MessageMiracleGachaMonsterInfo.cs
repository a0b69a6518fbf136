/*
 * Holds four integers describing one monster in a gacha pool and converts them to and from a
 * Hashtable keyed by snake_case names. MessageMiracleGachaInfo builds a list of these from its
 * "gacha_monsters" array and writes each back through ToObject.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMiracleGachaMonsterInfo : BaseMessage
	{
		public MessageMiracleGachaMonsterInfo()
		{
			this.MonsterId = 0;
			this.MonsterLv = 0;
			this.MonsterExp = 0;
			this.MonsterSkillLv = 0;
		}

		public MessageMiracleGachaMonsterInfo(int monsterId, int monsterLv, int monsterExp, int monsterSkillLv)
		{
			this.MonsterId = monsterId;
			this.MonsterLv = monsterLv;
			this.MonsterExp = monsterExp;
			this.MonsterSkillLv = monsterSkillLv;
		}

		public override string MessageName
		{
			get { return "miracle_gacha_monster_info"; }
		}

		public int MonsterId { get; set; }

		public int MonsterLv { get; set; }

		public int MonsterExp { get; set; }

		public int MonsterSkillLv { get; set; }

		/// <summary>
		/// rootObject must be non-null, since ContainsKey is called on it directly. Each field is
		/// set only when its value is a double; e.g. {"monster_lv": 12.0, "monster_exp": "x"} gives
		/// MonsterLv 12 and MonsterExp 0.
		/// </summary>
		public static MessageMiracleGachaMonsterInfo FromObject(Hashtable rootObject)
		{
			MessageMiracleGachaMonsterInfo ret = new MessageMiracleGachaMonsterInfo();
			if (rootObject.ContainsKey("monster_id") && rootObject["monster_id"] is double) {
				ret.MonsterId = (int)((double)rootObject["monster_id"]);
			}
			if (rootObject.ContainsKey("monster_lv") && rootObject["monster_lv"] is double) {
				ret.MonsterLv = (int)((double)rootObject["monster_lv"]);
			}
			if (rootObject.ContainsKey("monster_exp") && rootObject["monster_exp"] is double) {
				ret.MonsterExp = (int)((double)rootObject["monster_exp"]);
			}
			if (rootObject.ContainsKey("monster_skill_lv") && rootObject["monster_skill_lv"] is double) {
				ret.MonsterSkillLv = (int)((double)rootObject["monster_skill_lv"]);
			}
			return ret;
		}

		/// <summary>
		/// Values are added as boxed int, not double, so passing this table straight to FromObject
		/// leaves every field at 0.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("monster_id", this.MonsterId);
			ret.Add("monster_lv", this.MonsterLv);
			ret.Add("monster_exp", this.MonsterExp);
			ret.Add("monster_skill_lv", this.MonsterSkillLv);
			return ret;
		}
	}
}
