/*
 * Holds one lesson entry, an integer LessonId and an integer LessonState, under the message name
 * lesson_info. It converts that entry to and from a Hashtable keyed lesson_id and lesson_state.
 * FromObject copies each value only when it is a double, and otherwise leaves 0.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージLessonInfoクラス
    /// 
	/// </summary>
    public class MessageLessonInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLessonInfo"/> class.
        /// </summary>
        public MessageLessonInfo( )
        {
            this.LessonId = 0;
            // A state missing from the table stays at this 0, which looks the same as an explicit
            // state of 0.
            this.LessonState = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLessonInfo"/> class.
        /// </summary>
        public MessageLessonInfo( int lessonId, int lessonState )
        {
            this.LessonId = lessonId;
            this.LessonState = lessonState;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "lesson_info";
            }
        }
        
        /// <summary>
        /// LessonId is whatever integer arrives under lesson_id; no range check applies.
        /// </summary>
        public int LessonId
        {
            get;
            set;
        }
        
        /// <summary>
        /// LessonState keeps the raw integer from lesson_state; no set of valid values is enforced.
        /// </summary>
        public int LessonState
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageLessonInfo FromObject( Hashtable rootObject )
        {
            MessageLessonInfo message = new MessageLessonInfo();
            
            // A null rootObject throws NullReferenceException here, while an empty table returns
            // the zero defaults.
            if( rootObject.ContainsKey("lesson_id") && rootObject["lesson_id"] is double )
            {
                message.LessonId = (int)(double)rootObject["lesson_id"];
            }
            
            if( rootObject.ContainsKey("lesson_state") && rootObject["lesson_state"] is double )
            {
                // The cast truncates toward zero, so 2.5 gives 2.
                message.LessonState = (int)(double)rootObject["lesson_state"];
            }
            
            return message;
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            Hashtable messageObject = new Hashtable();
            
            // Both values are written as int, whereas FromObject accepts only double.
            messageObject.Add( "lesson_id", this.LessonId );
            
            messageObject.Add( "lesson_state", this.LessonState );
            
            return messageObject;
        }
    }
}
