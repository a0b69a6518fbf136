namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetSwitchStatusRequestクラス
    /// 
	/// </summary>
    public class MessageGetSwitchStatusRequest : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetSwitchStatusRequest"/> class.
        /// </summary>
        public MessageGetSwitchStatusRequest( )
        {
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // The response class uses the same name, so the name alone does not tell this
                // request from its reply.
                return "get_switch_status";
            }
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetSwitchStatusRequest FromObject( Hashtable rootObject )
        {
            // No fields are read, so rootObject is ignored and a null argument does not throw
            // here.
            return new MessageGetSwitchStatusRequest();
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            // An empty table is the whole payload. Any key added here changes what the request
            // sends.
            Hashtable messageObject = new Hashtable();
            
            return messageObject;
        }
    }
}
