namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetTickerMessageRequestクラス
    /// 
	/// </summary>
    public class MessageGetTickerMessageRequest : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTickerMessageRequest"/> class.
        /// </summary>
        public MessageGetTickerMessageRequest( )
        {
            // The default of 0 is the maintenance entry in the table on TickerType, so a request
            // that never sets TickerType asks for that type.
            this.TickerType = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTickerMessageRequest"/> class.
        /// </summary>
        /// <param name="tickerType">0=メンテナンス中,1=強制バージョンアップ,2=BAN受領,3=お知らせ</param>
        public MessageGetTickerMessageRequest( int tickerType )
        {
            this.TickerType = tickerType;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "get_ticker_message";
            }
        }
        
        /// <summary>
        /// 0=メンテナンス中,1=強制バージョンアップ,2=BAN受領,3=お知らせ
        /// </summary>
        public int TickerType
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetTickerMessageRequest FromObject( Hashtable rootObject )
        {
            // rootObject must not be null. ticker_type is used only when it is numeric; otherwise
            // the default of 0 stays.
            MessageGetTickerMessageRequest message = new MessageGetTickerMessageRequest();
            
            if( rootObject.ContainsKey("ticker_type") && rootObject["ticker_type"] is double )
            {
                // The cast truncates toward zero, so 3.0 gives 3 and 2.9 gives 2.
                message.TickerType = (int)(double)rootObject["ticker_type"];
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
            
            // The value is written as int, with no range check against the 0 to 3 table.
            messageObject.Add( "ticker_type", this.TickerType );
            
            return messageObject;
        }
    }
}
