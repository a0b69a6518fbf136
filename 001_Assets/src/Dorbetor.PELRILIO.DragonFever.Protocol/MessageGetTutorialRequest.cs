namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetTutorialRequestクラス
    /// 
	/// </summary>
    public class MessageGetTutorialRequest : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTutorialRequest"/> class.
        /// </summary>
        public MessageGetTutorialRequest( )
        {
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "get_tutorial";
            }
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetTutorialRequest FromObject( Hashtable rootObject )
        {
            // No fields are read, so rootObject is ignored and a null argument does not throw.
            return new MessageGetTutorialRequest();
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            // The request body is always an empty table. Any key added here is sent.
            Hashtable messageObject = new Hashtable();
            
            return messageObject;
        }
    }
}
