/*
 * Maps a gacha entry to and from a Hashtable: an id, an end value, a list of explanation strings
 * and nested detail entries. FromObject starts from empty lists and zeros, copies scalars that
 * arrive as double, and hands each Hashtable in "details" to
 * MessageMagicalGachaDetailInfo.FromObject. ToObject mirrors this by calling ToObject on each
 * detail.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMagicalGachaInfo : BaseMessage
	{
		public MessageMagicalGachaInfo()
		{
			this.GachaId = 0;
			this.EndAt = 0L;
			this.ExplainList = new List<string>();
			this.Details = new List<MessageMagicalGachaDetailInfo>();
		}

		/// <summary>
		/// Stores the given list references as they are, so later changes to the caller's lists
		/// show through. ToObject needs both lists to be non-null.
		/// </summary>
		public MessageMagicalGachaInfo(int gachaId, long endAt, List<string> explainList, List<MessageMagicalGachaDetailInfo> details)
		{
			this.GachaId = gachaId;
			this.EndAt = endAt;
			this.ExplainList = explainList;
			this.Details = details;
		}

		public override string MessageName
		{
			get { return "magical_gacha_info"; }
		}

		public int GachaId { get; set; }

		public long EndAt { get; set; }

		public List<string> ExplainList { get; set; }

		public List<MessageMagicalGachaDetailInfo> Details { get; set; }

		public static MessageMagicalGachaInfo FromObject(Hashtable rootObject)
		{
			MessageMagicalGachaInfo ret = new MessageMagicalGachaInfo();
			if (rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double) {
				ret.GachaId = (int)((double)rootObject["gacha_id"]);
			}
			if (rootObject.ContainsKey("end_at") && rootObject["end_at"] is double) {
				ret.EndAt = (long)((double)rootObject["end_at"]);
			}
			if (rootObject.ContainsKey("explain_list")) {
				ArrayList explainListArray = rootObject["explain_list"] as ArrayList;
				if (explainListArray != null) {
					// Non-string items are skipped, so ["a", 3.0, "b"] yields two entries.
					foreach (object val in explainListArray) {
						if(val is string) {
							ret.ExplainList.Add((string)val);
						}
					}
				}
			}
			if (rootObject.ContainsKey("details")) {
				ArrayList detailsArray = rootObject["details"] as ArrayList;
				if (detailsArray != null) {
					// Entries that are not Hashtables are dropped rather than defaulted, so
					// Details may be shorter than the incoming array.
					foreach (object obj in detailsArray) {
						Hashtable _details = obj as Hashtable;
						if (_details != null) {
							ret.Details.Add(MessageMagicalGachaDetailInfo.FromObject(_details));
						}
					}
				}
			}
			return ret;
		}

		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("gacha_id", this.GachaId);
			ret.Add("end_at", this.EndAt);
			ret.Add("explain_list", new ArrayList(this.ExplainList));
			ArrayList Detailsary = new ArrayList();
			foreach (MessageMagicalGachaDetailInfo val in this.Details) {
				Detailsary.Add(val.ToObject());
			}
			ret.Add("details", Detailsary);
			return ret;
		}
	}
}
