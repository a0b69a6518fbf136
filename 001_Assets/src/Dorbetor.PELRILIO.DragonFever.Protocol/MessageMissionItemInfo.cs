/*
 * Holds a gem type and a count as ints and converts them to and from a Hashtable. Each value is
 * read only when it arrives as a double; otherwise it stays 0.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMissionItemInfo : BaseMessage
	{
		public MessageMissionItemInfo()
		{
			this.GemType = 0;
			this.Num = 0;
		}

		public MessageMissionItemInfo(int gemType, int num)
		{
			this.GemType = gemType;
			this.Num = num;
		}

		public override string MessageName
		{
			get { return "mission_item_info"; }
		}

		public int GemType { get; set; }

		public int Num { get; set; }

		public static MessageMissionItemInfo FromObject(Hashtable rootObject)
		{
			MessageMissionItemInfo ret = new MessageMissionItemInfo();
			if (rootObject.ContainsKey("gem_type") && rootObject["gem_type"] is double) {
				ret.GemType = (int)((double)rootObject["gem_type"]);
			}
			// A fractional count is truncated toward zero, so 2.9 becomes 2 and -0.5 becomes 0.
			if (rootObject.ContainsKey("num") && rootObject["num"] is double) {
				ret.Num = (int)((double)rootObject["num"]);
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("gem_type", this.GemType);
			ret.Add("num", this.Num);
			return ret;
		}
	}
}
