namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetTutorialGetMonsterRequestクラス
    /// 
	/// </summary>
    public class MessageGetTutorialGetMonsterRequest : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTutorialGetMonsterRequest"/> class.
        /// </summary>
        public MessageGetTutorialGetMonsterRequest( )
        {
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "get_tutorial_get_monster";
            }
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetTutorialGetMonsterRequest FromObject( Hashtable rootObject )
        {
            // No fields are read, so rootObject is ignored and a null argument does not throw.
            return new MessageGetTutorialGetMonsterRequest();
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            // The request body is always an empty table. Adding keys here changes what is sent.
            Hashtable messageObject = new Hashtable();
            
            return messageObject;
        }
    }
}
