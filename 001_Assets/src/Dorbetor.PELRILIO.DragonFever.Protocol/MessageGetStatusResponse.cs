/*
 * Holds the reply to get_status: a result code, a flags value, a quiz set ID, a URL string and a
 * ranking event type. FromObject reads each value from a parsed Hashtable only when it has the
 * expected type. ToObject writes all five back under the same snake_case keys.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary> ステータス取得 応答 </summary>

	public class MessageGetStatusResponse : BaseMessage
	{
		/// <summary>
		/// RankUrl starts as an empty string rather than null, so a reply without rank_url still
		/// gives a non-null string.
		/// </summary>
		public MessageGetStatusResponse()
		{
			Result = 0;
			Flags = 0;
			QuizSetId = 0;
			RankUrl = string.Empty;
			RankEventType = 0;
		}

		public MessageGetStatusResponse(int result, int flags, int quizSetId, string rankUrl, int rankEventType)
		{
			Result = result;
			Flags = flags;
			QuizSetId = quizSetId;
			RankUrl = rankUrl;
			RankEventType = rankEventType;
		}

		public override string MessageName => "get_status";
		public override int Result { get; set; }

		/// <summary> 表示フラグ </summary>

		public int Flags { get; set; }

		/// <summary> クイズセットID </summary>

		public int QuizSetId { get; set; }

		/// <summary> URL </summary>

		public string RankUrl { get; set; }

		/// <summary> ランキングイベント種別 </summary>

		public int RankEventType { get; set; }

		/// <summary>
		/// fromハッシュ
		/// </summary>

		public static MessageGetStatusResponse FromObject(System.Collections.Hashtable rootObject)
		{
			var obj = new MessageGetStatusResponse();

			// rootObject must not be null; any key that is missing or of another type keeps the
			// default set by the constructor.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
				obj.Result = (int)(double)rootObject["result"];

			// Flags is read like the other numbers, truncated from double to int, and is kept here
			// as one integer with no bit handling.
			if (rootObject.ContainsKey("flags") && rootObject["flags"] is double)
				obj.Flags = (int)(double)rootObject["flags"];

			if (rootObject.ContainsKey("quiz_set_id") && rootObject["quiz_set_id"] is double)
				obj.QuizSetId = (int)(double)rootObject["quiz_set_id"];

			// Only an actual string is taken; a number or null under rank_url leaves the empty
			// default.
			if (rootObject.ContainsKey("rank_url") && rootObject["rank_url"] is string)
				obj.RankUrl = (string)rootObject["rank_url"];

			if (rootObject.ContainsKey("rank_event_type") && rootObject["rank_event_type"] is double)
				obj.RankEventType = (int)(double)rootObject["rank_event_type"];

			return obj;
		}

		/// <summary>
		/// toハッシュ
		/// </summary>

		public override System.Collections.Hashtable ToObject()
		{
			var root = new System.Collections.Hashtable();

			root.Add("result", this.Result);
			root.Add("flags", this.Flags);
			root.Add("quiz_set_id", this.QuizSetId);
			root.Add("rank_url", this.RankUrl);
			root.Add("rank_event_type", this.RankEventType);

			return root;
		}
	}
}
