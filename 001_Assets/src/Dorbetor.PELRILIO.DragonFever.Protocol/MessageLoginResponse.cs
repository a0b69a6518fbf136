namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージLoginResponseクラス
    /// 
	/// </summary>
    public class MessageLoginResponse : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLoginResponse"/> class.
        /// </summary>
        public MessageLoginResponse( )
        {
            // The default of 0 means the game user does not exist yet, per the Result table. A
            // reply without a result is treated the same way.
            this.Result = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLoginResponse"/> class.
        /// </summary>
        public MessageLoginResponse( int result )
        {
            this.Result = result;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "login";
            }
        }
        
        /// <summary>
        /// レスポンスコード
        /// </summary>
        /// <value>0：ゲーム用ユーザ未作成状態で応答。client側でcreate_userへの遷移を行う。
        /// 1：ゲーム用ユーザ生成済みで応答</value>
        public override int Result
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageLoginResponse FromObject( Hashtable rootObject )
        {
            MessageLoginResponse message = new MessageLoginResponse();
            
            if( rootObject.ContainsKey("result") && rootObject["result"] is double )
            {
                // 1 means the user exists, and 0 means the client moves on to create_user. Other
                // values pass through unchanged.
                message.Result = (int)(double)rootObject["result"];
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
            
            // The value is written as int, not double, so FromObject does not read it back from
            // this table.
            messageObject.Add( "result", this.Result );
            
            return messageObject;
        }
    }
}
