/*
 * Holds the get_ticker_message reply, a result code and one text Message, and maps it to and from
 * a Hashtable keyed result and message. FromObject copies a value only when its key exists with
 * the expected type: a double for result and a string for message. Otherwise the constructor
 * defaults stay.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetTickerMessageResponseクラス
    /// 
	/// </summary>
    public class MessageGetTickerMessageResponse : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTickerMessageResponse"/> class.
        /// </summary>
        public MessageGetTickerMessageResponse( )
        {
            this.Result = 0;
            // Starting from string.Empty means a missing or non-string message key yields empty
            // text rather than null.
            this.Message = string.Empty;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTickerMessageResponse"/> class.
        /// </summary>
        /// <param name="message">メッセージ</param>
        public MessageGetTickerMessageResponse( int result, string message )
        {
            this.Result = result;
            // The message argument is stored without a null check, so a null passes through to
            // ToObject, which stores null under message.
            this.Message = message;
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
        /// レスポンスコード
        /// </summary>
        /// <value>0：成功
        /// 200：通信エラー
        /// 201：ticker_type不一致</value>
        public override int Result
        {
            get;
            set;
        }
        
        /// <summary>
        /// メッセージ
        /// </summary>
        public string Message
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetTickerMessageResponse FromObject( Hashtable rootObject )
        {
            MessageGetTickerMessageResponse message = new MessageGetTickerMessageResponse();
            
            if( rootObject.ContainsKey("result") && rootObject["result"] is double )
            {
                // The cast truncates toward zero, so 201.0 gives 201 and 2.9 gives 2.
                message.Result = (int)(double)rootObject["result"];
            }
            
            // A null or numeric value under message fails the is-string test, and Message stays
            // empty.
            if( rootObject.ContainsKey("message") && rootObject["message"] is string )
            {
                message.Message = (string)rootObject["message"];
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
            
            messageObject.Add( "result", this.Result );
            
            // Hashtable accepts null values, so this Add succeeds even when Message was set to
            // null.
            messageObject.Add( "message", this.Message );
            
            return messageObject;
        }
    }
}
