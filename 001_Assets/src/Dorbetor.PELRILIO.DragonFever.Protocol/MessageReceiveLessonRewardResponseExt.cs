/*
 * Represents the receive_lesson_reward response: a result code, a list of lesson ids, a list of
 * lesson records, a present group and an integer of flags, converted to and from a Hashtable.
 * FromObject starts from a default instance with empty lists and an empty present group, then
 * overwrites or appends only what the table supplies in the expected shape. Nested lessons and the
 * present group are parsed by their own FromObject methods, and ToObject calls their ToObject
 * methods in turn.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
    using System;
    using System.Collections.Generic;
    using System.Collections;

	public class MessageReceiveLessonRewardResponse : BaseMessage
	{
		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveLessonRewardResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveLessonRewardResponse()
		{
			Result = 0;
			ClearLessons = new List<int>();
			Lessons = new List<MessageLessonInfo>();
			Present = new MessagePresentGroupInfo();
			Flags = 0;
		}

		/// <summary>
        /// Initializes a new instance of the
        /// <see cref="Dorbetor.PELRILIO.DragonFever.Protocol.MessageReceiveLessonRewardResponse"
        /// />
        /// class
        /// .
        /// </summary>
		public MessageReceiveLessonRewardResponse(int result, List<int> clearLessons, List<MessageLessonInfo> lessons, MessagePresentGroupInfo present, int flags )
		{
			// Arguments are stored by reference. ToObject later needs ClearLessons, Lessons and
			// Present to be non-null.
			Result = result;
			ClearLessons = clearLessons;
			Lessons = lessons;
			Present = present;
			Flags = flags;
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
        /// Gets or sets Result.
        /// </summary>
		public override int Result { get; set; }
		/// <summary>
        /// Gets or sets ClearLessons.
        /// </summary>
		public List<int> ClearLessons { get; set; }
		/// <summary>
        /// Gets or sets Lessons.
        /// </summary>
		public List<MessageLessonInfo> Lessons { get; set; }
		/// <summary>
        /// Gets or sets Present.
        /// </summary>
		public MessagePresentGroupInfo Present { get; set; }
		/// <summary>
        /// Gets or sets Flags.
        /// </summary>
		public int Flags { get; set; }

		public static MessageReceiveLessonRewardResponse FromObject(Hashtable rootObject )
		{

			MessageReceiveLessonRewardResponse msg = new MessageReceiveLessonRewardResponse();

			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				msg.Result = (int)(double)rootObject["result"];
			}
			// Only double elements are kept, each truncated to int, so [3.0, "4", 5.0] gives [3,
			// 5]. A missing key, or a value that is not an ArrayList, leaves the list empty.
			if (rootObject.ContainsKey("clear_lessons"))
			{
				ArrayList array = rootObject["clear_lessons"] as ArrayList;
				if (array != null)
				{
					foreach (object item in array)
					{
						if (item is double)
							{
								msg.ClearLessons.Add((int)(double)item);
							}
					}
				}
			}
			if (rootObject.ContainsKey("lessons"))
			{
				ArrayList array = rootObject["lessons"] as ArrayList;
				if (array != null)
				{
					foreach (object ohash in array)
					{
						Hashtable hash =  ohash as Hashtable;
						if (hash != null)
						{
							msg.Lessons.Add(MessageLessonInfo.FromObject(hash));
						}
					}
				}
			}
			// If present is absent or is not a Hashtable, the empty group from the constructor
			// stays in place.
			if (rootObject.ContainsKey("present") && rootObject["present"] is Hashtable)
			{
				msg.Present = MessagePresentGroupInfo.FromObject(rootObject["present"] as Hashtable);
			}
			if (rootObject.ContainsKey("flags") && rootObject["flags"] is double)
			{
				msg.Flags = (int)(double)rootObject["flags"];
			}
			return msg;
		}

		public override Hashtable ToObject()
		{
			Hashtable result = new Hashtable();

			result.Add("result", Result);
			// new ArrayList(ClearLessons) copies the ints into a fresh ArrayList, so later changes
			// to ClearLessons do not reach the returned table. A null list makes this constructor
			// throw ArgumentNullException.
			result.Add("clear_lessons", new ArrayList(ClearLessons));
			ArrayList arrayLessons = new ArrayList();
			foreach (var item in Lessons)
			{
				arrayLessons.Add(item.ToObject());
			}
			result.Add("lessons", arrayLessons);
			result.Add("present", Present.ToObject());
			result.Add("flags", Flags);
			return result;
		}

	}

}
