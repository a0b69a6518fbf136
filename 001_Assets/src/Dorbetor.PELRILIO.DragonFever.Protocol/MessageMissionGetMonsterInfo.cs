/*
 * Pairs an integer gem type with a full MessageMonsterInfo and moves both between properties and a
 * Hashtable. The nested monster is handled by MessageMonsterInfo.FromObject and ToObject.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMissionGetMonsterInfo : BaseMessage
	{
		public MessageMissionGetMonsterInfo()
		{
			this.GemType = 0;
			this.Monster = new MessageMonsterInfo();
		}

		public MessageMissionGetMonsterInfo(int gemType, MessageMonsterInfo monster)
		{
			this.GemType = gemType;
			this.Monster = monster;
		}

		public override string MessageName
		{
			get { return "mission_get_monster_info"; }
		}

		public int GemType { get; set; }

		public MessageMonsterInfo Monster { get; set; }

		public static MessageMissionGetMonsterInfo FromObject(Hashtable rootObject)
		{
			MessageMissionGetMonsterInfo ret = new MessageMissionGetMonsterInfo();
			if (rootObject.ContainsKey("gem_type") && rootObject["gem_type"] is double) {
				ret.GemType = (int)((double)rootObject["gem_type"]);
			}
			// Without a Hashtable under "monster", Monster keeps the zeroed instance from the
			// constructor, so it is not null after parsing.
			if (rootObject.ContainsKey("monster") && rootObject["monster"] is Hashtable) {
				ret.Monster = MessageMonsterInfo.FromObject(rootObject["monster"] as Hashtable);
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("gem_type", this.GemType);
			// Throws NullReferenceException if Monster was set to null.
			ret.Add("monster", this.Monster.ToObject());
			return ret;
		}
	}
}
