namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System.Collections;

	/// <summary>
	/// Request for a single lesson reward identified by LessonId, which defaults to 0.
	/// </summary>
	public class MessageReceiveLessonRewardRequest : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveLessonRewardRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveLessonRewardRequest()
		{
			LessonId = 0;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveLessonRewardRequest"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveLessonRewardRequest(int lessonId )
		{
			LessonId = lessonId;
		}

		/// <summary>
        /// Gets receive_lesson_reward.
        /// </summary>
		public override string MessageName
		{
			get
			{
				return "receive_lesson_reward";
			}
		}

		/// <summary>
        /// Gets or sets LessonId.
        /// </summary>
		public int LessonId { get; set; }

		public static MessageReceiveLessonRewardRequest FromObject(Hashtable rootObject )
		{

			MessageReceiveLessonRewardRequest msg = new MessageReceiveLessonRewardRequest();

			if (rootObject.ContainsKey("lesson_id") && rootObject["lesson_id"] is double)
			{
				// A missing or non-double lesson_id leaves 0. A fractional value is truncated, so
				// 7.9 becomes 7.
				msg.LessonId = (int)(double)rootObject["lesson_id"];
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			// Stored as a boxed int, not a double.
			result.Add("lesson_id", LessonId);
			return result;
		}

	}

}
