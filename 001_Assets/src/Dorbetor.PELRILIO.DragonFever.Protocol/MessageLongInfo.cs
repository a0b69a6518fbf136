/*
 * Wraps one long value under the key "item": FromObject fills it from a parsed Hashtable where
 * numbers arrive as double, and ToObject writes it back as a long under the same key.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageLongInfo : BaseMessage
	{
		public MessageLongInfo()
		{
			this.Item = 0L;
		}

		public MessageLongInfo(long item)
		{
			this.Item = item;
		}

		public override string MessageName
		{
			get { return "long_info"; }
		}

		public long Item { get; set; }

		public static MessageLongInfo FromObject(Hashtable rootObject)
		{
			MessageLongInfo ret = new MessageLongInfo();
			if (rootObject.ContainsKey("item") && rootObject["item"] is double) {
				ret.Item = (long)((double)rootObject["item"]);
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("item", this.Item);
			return ret;
		}
	}
}
