/*
 * Moves a notification header between typed properties and a Hashtable: an id, a status, a title,
 * a start value and an is_sns flag. FromObject keeps the constructor's zeros and empty title for
 * any key that is absent or holds the wrong type.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageNotificationHeaderInfo : BaseMessage
	{
		public MessageNotificationHeaderInfo()
		{
			this.Id = 0;
			this.Status = 0;
			this.Title = string.Empty;
			this.StartAt = 0;
			this.IsSns = 0;
		}

		public MessageNotificationHeaderInfo(int id, int status, string title, int startAt, int isSns)
		{
			this.Id = id;
			this.Status = status;
			this.Title = title;
			this.StartAt = startAt;
			this.IsSns = isSns;
		}

		public override string MessageName
		{
			get { return "notification_header_info"; }
		}

		public int Id { get; set; }

		public int Status { get; set; }

		public string Title { get; set; }

		public int StartAt { get; set; }

		public int IsSns { get; set; }

		public static MessageNotificationHeaderInfo FromObject(Hashtable rootObject)
		{
			MessageNotificationHeaderInfo ret = new MessageNotificationHeaderInfo();
			if (rootObject.ContainsKey("id") && rootObject["id"] is double) {
				ret.Id = (int)((double)rootObject["id"]);
			}
			if (rootObject.ContainsKey("status") && rootObject["status"] is double) {
				ret.Status = (int)((double)rootObject["status"]);
			}
			// Only a string replaces Title, so a null or numeric title leaves string.Empty.
			if (rootObject.ContainsKey("title") && rootObject["title"] is string) {
				ret.Title = (string)rootObject["title"];
			}
			// StartAt is cast to int, not to long as end_at and got_at are in the sibling
			// messages, so it holds only values within int range.
			if (rootObject.ContainsKey("start_at") && rootObject["start_at"] is double) {
				ret.StartAt = (int)((double)rootObject["start_at"]);
			}
			// is_sns is stored as the number received, truncated, not as a bool.
			if (rootObject.ContainsKey("is_sns") && rootObject["is_sns"] is double) {
				ret.IsSns = (int)((double)rootObject["is_sns"]);
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("id", this.Id);
			ret.Add("status", this.Status);
			ret.Add("title", this.Title);
			ret.Add("start_at", this.StartAt);
			ret.Add("is_sns", this.IsSns);
			return ret;
		}
	}
}
