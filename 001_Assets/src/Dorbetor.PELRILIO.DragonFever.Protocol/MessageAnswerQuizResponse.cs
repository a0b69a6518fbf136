/*
 * Reply to answer_quiz made of a result code and a nested present group. It is parsed from and
 * written to a Hashtable, and ResponseFromObject creates it when the name is answer_quiz.
 */
using System;
using System.Collections;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageAnswerQuizResponse : BaseMessage
	{
		public MessageAnswerQuizResponse()
		{
            this.Result = 0;
            this.PresentGroupInfo = new MessagePresentGroupInfo();
        }
		
        public MessageAnswerQuizResponse( int result, MessagePresentGroupInfo presentGroupInfo )
		{
            this.Result = result;
            this.PresentGroupInfo = presentGroupInfo;
        }
		
		public override string MessageName { get { return "answer_quiz"; } }
		
        /// <summary>
        /// Overrides the base no-op so that the code read from "result" is actually stored.
        /// </summary>
        public override int Result { get; set; }
        public MessagePresentGroupInfo PresentGroupInfo { get; set; }

		
		/// <summary>
		/// If present_group_info is absent or not a Hashtable, the empty MessagePresentGroupInfo
		/// from the default constructor is kept instead.
		/// </summary>
		public static MessageAnswerQuizResponse FromObject( Hashtable rootObject)
		{
			MessageAnswerQuizResponse ret = new MessageAnswerQuizResponse();

            if( rootObject.ContainsKey( "result" ) && rootObject["result"] is Double ) {
                ret.Result = (int)(Double)rootObject[ "result" ];
            }
            if( rootObject.ContainsKey( "present_group_info" ) && rootObject["present_group_info"] is Hashtable ) {
                ret.PresentGroupInfo = MessagePresentGroupInfo.FromObject( rootObject["present_group_info"] as Hashtable );
            }
			
			return ret;
		}
		
		/// <summary>
		/// PresentGroupInfo.ToObject is called without a check, so an instance built with the
		/// two-argument constructor and a null present group throws NullReferenceException here.
		/// </summary>
		public override Hashtable ToObject ()
		{
			Hashtable rootObject = new Hashtable();
			
            rootObject.Add( "result", this.Result );
            rootObject.Add( "present_group_info", this.PresentGroupInfo.ToObject() );
			
			return rootObject;
		}
	}
}
