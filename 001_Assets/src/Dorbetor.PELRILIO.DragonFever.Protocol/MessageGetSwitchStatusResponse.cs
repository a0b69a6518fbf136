namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetSwitchStatusResponseクラス
    /// 
	/// </summary>
    public class MessageGetSwitchStatusResponse : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetSwitchStatusResponse"/> class.
        /// </summary>
        public MessageGetSwitchStatusResponse( )
        {
            // A fresh instance reads as success, because 0 is the success code in the Result
            // table.
            this.Result = 0;
            this.Status = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetSwitchStatusResponse"/> class.
        /// </summary>
        /// <param name="status">ステータス</param>
        public MessageGetSwitchStatusResponse( int result, int status )
        {
            this.Result = result;
            this.Status = status;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "get_switch_status";
            }
        }
        
        /// <summary>
        /// レスポンスコード
        /// </summary>
        /// <value>0：成功
        /// 1：Enterブロック発動
        /// 2：タイトルブロック発動
        /// 101：メンテナンス中
        /// 102：強制バージョンアップ
        /// 103：BAN受領
        /// 104：退会処理中
        /// 200：通信エラー</value>
        public override int Result
        {
            get;
            set;
        }
        
        /// <summary>
        /// ステータス
        /// </summary>
        public int Status
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetSwitchStatusResponse FromObject( Hashtable rootObject )
        {
            // rootObject must not be null, or ContainsKey throws. A key that is missing or not a
            // double leaves the constructor default in place.
            MessageGetSwitchStatusResponse message = new MessageGetSwitchStatusResponse();
            
            // If result is absent or not numeric, Result stays 0, which reads as success.
            if( rootObject.ContainsKey("result") && rootObject["result"] is double )
            {
                // The cast truncates toward zero, so 101.7 becomes 101. A double beyond int range
                // gives an unspecified value.
                message.Result = (int)(double)rootObject["result"];
            }
            
            if( rootObject.ContainsKey("status") && rootObject["status"] is double )
            {
                message.Status = (int)(double)rootObject["status"];
            }
            
            return message;
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            // Values go in as int, not double, so passing this table straight to FromObject keeps
            // every default.
            Hashtable messageObject = new Hashtable();
            
            messageObject.Add( "result", this.Result );
            
            messageObject.Add( "status", this.Status );
            
            return messageObject;
        }
    }
}
