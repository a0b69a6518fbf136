/*
 * Converts a quiz category, made of an id, a name and its list of quizzes, to and from the message
 * layer's Hashtable form. On input each quiz is a nested table passed to
 * MessageQuizInfo.FromObject. On output each quiz is produced by MessageQuizInfo.ToObject, in list
 * order.
 */
using System.Collections;
using System.Collections.Generic;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessageQuizCategoryInfo.
	/// <summary>
	/// <para>Quiz Category Info</para>
	public class MessageQuizCategoryInfo : BaseMessage
	{
		public MessageQuizCategoryInfo()
			:base()
		{
			this.QuizCategoryId = 0;
			this.Name = string.Empty;
			// The list starts empty, which FromObject needs because it only appends to it.
			this.Quizes = new List<MessageQuizInfo>();
		}
		
		public MessageQuizCategoryInfo(int quizCategoryId, string name, List<MessageQuizInfo> quizes)
			:base()
		{
			this.QuizCategoryId = quizCategoryId;
			this.Name = name;
			this.Quizes = quizes;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "quiz_category_info";
			}
		}

		public int QuizCategoryId { get; set; }
		
		public string Name { get; set; }
		
		public List<MessageQuizInfo> Quizes { get; set; }
		
		/// <summary>
		/// Creates MessageQuizCategoryInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessageQuizCategoryInfo FromObject(Hashtable rootObject)
		{
			MessageQuizCategoryInfo obj = new MessageQuizCategoryInfo();
			if (rootObject.ContainsKey("quiz_category_id") && rootObject["quiz_category_id"] is double)
			{
				obj.QuizCategoryId = (int)(double)rootObject["quiz_category_id"];
			}
			
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				// Only a string under name is taken; anything else leaves the empty default.
				obj.Name = (string)rootObject["name"];
			}
			
			if (rootObject.ContainsKey("quizes"))
			{
				// If quizes is absent or not an ArrayList, the category has no quizzes; entries
				// that are not tables are skipped, so an array of a table, a string and a table
				// gives two quizzes.
				ArrayList array = rootObject["quizes"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						Hashtable child = item as Hashtable;
						if (child != null)
						{
							obj.Quizes.Add(MessageQuizInfo.FromObject(child));
						}
					}
				}
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessageQuizCategoryInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("quiz_category_id", this.QuizCategoryId);
			
			rootObject.Add("name", this.Name);
			
			// An empty Quizes list is still written as an empty array, so the quizes key is always
			// present.
			ArrayList quizesArray = new ArrayList();
			foreach (MessageQuizInfo item in this.Quizes)
			{
				quizesArray.Add(item.ToObject());
			}
			rootObject.Add("quizes", quizesArray);
			
			return rootObject;
		}
	}
}
