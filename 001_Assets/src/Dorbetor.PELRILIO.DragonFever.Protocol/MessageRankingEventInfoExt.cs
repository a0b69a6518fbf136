namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	/// <summary>
	/// Ranking event message of six int fields, all defaulting to 0.
	/// </summary>
	public class MessageRankingEventInfo : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRankingEventInfo"/>
        /// class
        /// .
        /// </summary>
		public MessageRankingEventInfo()
		{
			GetPoint = 0;
			NowRank = 0;
			NowPoint = 0;
			TargetRank = 0;
			TargetPoint = 0;
			ResType = 0;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageRankingEventInfo"/>
        /// class
        /// .
        /// </summary>
		public MessageRankingEventInfo(int getPoint, int nowRank, int nowPoint, int targetRank, int targetPoint, int resType )
		{
			GetPoint = getPoint;
			NowRank = nowRank;
			NowPoint = nowPoint;
			TargetRank = targetRank;
			TargetPoint = targetPoint;
			ResType = resType;
		}

		/// <summary>
        /// Gets ranking_event_info.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "ranking_event_info";
			}
		}

		/// <summary>
        /// Gets or sets GetPoint.
        /// </summary>
		public int GetPoint { get; set; }
		/// <summary>
        /// Gets or sets NowRank.
        /// </summary>
		public int NowRank { get; set; }
		/// <summary>
        /// Gets or sets NowPoint.
        /// </summary>
		public int NowPoint { get; set; }
		/// <summary>
        /// Gets or sets TargetRank.
        /// </summary>
		public int TargetRank { get; set; }
		/// <summary>
        /// Gets or sets TargetPoint.
        /// </summary>
		public int TargetPoint { get; set; }
		/// <summary>
        /// Gets or sets ResType.
        /// </summary>
		public int ResType { get; set; }

		/// <summary>
		/// Each key is copied only when it holds a double, truncating toward zero, so 120.6 becomes
		/// 120. Absent or non-numeric keys leave 0, so a 0 rank can mean either sent as 0 or not
		/// sent at all. A null table throws NullReferenceException.
		/// </summary>
		public static MessageRankingEventInfo FromObject(Hashtable rootObject )
		{

			MessageRankingEventInfo msg = new MessageRankingEventInfo();

			if (rootObject.ContainsKey("get_point") && rootObject["get_point"] is double)
			{
				msg.GetPoint = (int)(double)rootObject["get_point"];
			}
			if (rootObject.ContainsKey("now_rank") && rootObject["now_rank"] is double)
			{
				msg.NowRank = (int)(double)rootObject["now_rank"];
			}
			if (rootObject.ContainsKey("now_point") && rootObject["now_point"] is double)
			{
				msg.NowPoint = (int)(double)rootObject["now_point"];
			}
			if (rootObject.ContainsKey("target_rank") && rootObject["target_rank"] is double)
			{
				msg.TargetRank = (int)(double)rootObject["target_rank"];
			}
			if (rootObject.ContainsKey("target_point") && rootObject["target_point"] is double)
			{
				msg.TargetPoint = (int)(double)rootObject["target_point"];
			}
			if (rootObject.ContainsKey("res_type") && rootObject["res_type"] is double)
			{
				msg.ResType = (int)(double)rootObject["res_type"];
			}
			return msg;
		}

		/// <summary>
		/// Each of the six keys is added once, since Hashtable.Add throws on a repeated key. Values
		/// are boxed ints.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("get_point", GetPoint);
			result.Add("now_rank", NowRank);
			result.Add("now_point", NowPoint);
			result.Add("target_rank", TargetRank);
			result.Add("target_point", TargetPoint);
			result.Add("res_type", ResType);
			return result;
		}

	}

}
