using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessageQuizSetInfo.
	/// <summary>
	/// <para>Quiz Set Info</para>
	public class MessageQuizSetInfo : BaseMessage
	{
		public MessageQuizSetInfo()
			:base()
		{
			this.QuizSetId = 0;
			this.Name = string.Empty;
		}
		
		public MessageQuizSetInfo(int quizSetId, string name)
			:base()
		{
			this.QuizSetId = quizSetId;
			this.Name = name;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "quiz_set_info";
			}
		}

		public int QuizSetId { get; set; }
		
		public string Name { get; set; }
		
		/// <summary>
		/// Creates MessageQuizSetInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessageQuizSetInfo FromObject(Hashtable rootObject)
		{
			MessageQuizSetInfo obj = new MessageQuizSetInfo();
			// Only a double is read, truncated toward zero, so 5.6 becomes 5. Other types leave
			// QuizSetId at zero.
			if (rootObject.ContainsKey("quiz_set_id") && rootObject["quiz_set_id"] is double)
			{
				obj.QuizSetId = (int)(double)rootObject["quiz_set_id"];
			}
			
			// A null or non-string name keeps string.Empty.
			if (rootObject.ContainsKey("name") && rootObject["name"] is string)
			{
				obj.Name = (string)rootObject["name"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessageQuizSetInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("quiz_set_id", this.QuizSetId);
			
			// A null Name from the two-argument constructor is written out as a null value.
			rootObject.Add("name", this.Name);
			
			return rootObject;
		}
	}
}
