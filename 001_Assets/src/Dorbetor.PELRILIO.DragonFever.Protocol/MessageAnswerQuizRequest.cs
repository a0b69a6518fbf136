/*
 * Request for answer_quiz that carries a quiz category id and an answer count, mapped to and from
 * quiz_category_id and answer_count in a Hashtable.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageAnswerQuizRequest : BaseMessage
	{
		public MessageAnswerQuizRequest()
		{
            this.QuizCategoryId = 0;
            this.AnswerCount = 0;
        }
		
        public MessageAnswerQuizRequest( int quizCategoryId, int answerCount )
		{
            this.QuizCategoryId = quizCategoryId;
            this.AnswerCount = answerCount;
        }
		
		/// <summary>
		/// Shares the name answer_quiz with MessageAnswerQuizResponse, and ResponseFromObject maps
		/// that name to the response class, never to this one.
		/// </summary>
		public override string MessageName { get { return "answer_quiz"; } }
		
        public int QuizCategoryId { get; set; }
        public int AnswerCount { get; set; }

		
		/// <summary>
		/// A missing or non-Double entry leaves its field at 0, and a Double such as 2.0 becomes 2.
		/// </summary>
		public static MessageAnswerQuizRequest FromObject( Hashtable rootObject)
		{
			MessageAnswerQuizRequest ret = new MessageAnswerQuizRequest();

            if( rootObject.ContainsKey( "quiz_category_id" ) && rootObject["quiz_category_id"] is Double ) {
                ret.QuizCategoryId = (int)(Double)rootObject[ "quiz_category_id" ];
            }
            if( rootObject.ContainsKey( "answer_count" ) && rootObject["answer_count"] is Double ) {
                ret.AnswerCount = (int)(Double)rootObject[ "answer_count" ];
            }
			
			return ret;
		}
		
		public override Hashtable ToObject ()
		{
			Hashtable rootObject = new Hashtable();
			
            rootObject.Add( "quiz_category_id", this.QuizCategoryId );
            rootObject.Add( "answer_count", this.AnswerCount );
			
			return rootObject;
		}
	}
}
