/*
 * Converts one quiz, made of an integer id, an integer Answer and five string properties, between
 * typed properties and the Hashtable form used by the message layer. FromObject fills a default
 * instance key by key. It accepts only strings for the text keys and only boxed doubles for
 * quiz_id and answer. ToObject writes all seven keys back. No relation between Answer and the
 * string properties is checked in either direction.
 */
using System.Collections;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	/// <summary>
	/// Represents Message MessageQuizInfo.
	/// <summary>
	/// <para>Quiz Info</para>
	public class MessageQuizInfo : BaseMessage
	{
		public MessageQuizInfo()
			:base()
		{
			// Every string property defaults to empty, so a missing or non-string key never leaves
			// a null behind after FromObject.
			this.QuizId = 0;
			this.Question = string.Empty;
			this.Yes = string.Empty;
			this.No = string.Empty;
			this.Answer = 0;
			this.Correct = string.Empty;
			this.Wrong = string.Empty;
		}
		
		public MessageQuizInfo(int quizId, string question, string yes, string no, int answer, string correct, string wrong)
			:base()
		{
			this.QuizId = quizId;
			this.Question = question;
			this.Yes = yes;
			this.No = no;
			this.Answer = answer;
			this.Correct = correct;
			this.Wrong = wrong;
		}
		
		/// <summary>
		/// Gets the message name.
		/// </summary>
		public override string MessageName
		{
			get
			{
				return "quiz_info";
			}
		}

		public int QuizId { get; set; }
		
		public string Question { get; set; }
		
		public string Yes { get; set; }
		
		public string No { get; set; }
		
		public int Answer { get; set; }
		
		public string Correct { get; set; }
		
		public string Wrong { get; set; }
		
		/// <summary>
		/// Creates MessageQuizInfo instance from a Hashtable.
		/// </summary>
		/// <param name="rootObject">The hashtable holds data</param>
		public static MessageQuizInfo FromObject(Hashtable rootObject)
		{
			MessageQuizInfo obj = new MessageQuizInfo();
			if (rootObject.ContainsKey("quiz_id") && rootObject["quiz_id"] is double)
			{
				obj.QuizId = (int)(double)rootObject["quiz_id"];
			}
			
			if (rootObject.ContainsKey("question") && rootObject["question"] is string)
			{
				obj.Question = (string)rootObject["question"];
			}
			
			if (rootObject.ContainsKey("yes") && rootObject["yes"] is string)
			{
				obj.Yes = (string)rootObject["yes"];
			}
			
			if (rootObject.ContainsKey("no") && rootObject["no"] is string)
			{
				obj.No = (string)rootObject["no"];
			}
			
			if (rootObject.ContainsKey("answer") && rootObject["answer"] is double)
			{
				// Answer is truncated toward zero, so 1.0 and 1.9 both read as 1; any integer
				// value is accepted.
				obj.Answer = (int)(double)rootObject["answer"];
			}
			
			if (rootObject.ContainsKey("correct") && rootObject["correct"] is string)
			{
				obj.Correct = (string)rootObject["correct"];
			}
			
			if (rootObject.ContainsKey("wrong") && rootObject["wrong"] is string)
			{
				obj.Wrong = (string)rootObject["wrong"];
			}
			
			return obj;
		}
		
		/// <summary>
		/// Serializes MessageQuizInfo instance to a Hashtable.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			rootObject.Add("quiz_id", this.QuizId);
			
			rootObject.Add("question", this.Question);
			
			// The yes and no keys are written as strings, the same shape FromObject reads them in.
			rootObject.Add("yes", this.Yes);
			
			rootObject.Add("no", this.No);
			
			rootObject.Add("answer", this.Answer);
			
			rootObject.Add("correct", this.Correct);
			
			rootObject.Add("wrong", this.Wrong);
			
			return rootObject;
		}
	}
}
