/*
 * Request for get_quiz_list that sends one quiz set id under quiz_set_id. FromObject reads the id
 * as a double, truncates it, and leaves 0 when the key is missing or not numeric; ToObject writes
 * it as an int.
 */
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageGetQuizListRequest : BaseMessage
	{
		public MessageGetQuizListRequest()
		{
			QuizSetId = 0;
		}

		public MessageGetQuizListRequest(int quizSetId)
		{
			QuizSetId = quizSetId;
		}

		public override string MessageName
		{
			get { return "get_quiz_list"; }
		}

		public int QuizSetId { get; set; }	// クイズセットID

		new public static MessageGetQuizListRequest FromObject(Hashtable rootObject)
		{
			MessageGetQuizListRequest message = new MessageGetQuizListRequest();

			// クイズセットID
			if (rootObject.ContainsKey("quiz_set_id") && rootObject["quiz_set_id"] is double)
			{
				// For example, 12.0 becomes 12.
				message.QuizSetId = (int)(double)rootObject["quiz_set_id"];
			}	// if

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();

			// クイズセットID
			rootObject.Add("quiz_set_id", QuizSetId);

			return rootObject;
		}
	}
}
