/*
 * Holds the get_tutorial reply, a result code and a ProgressId, and converts it to and from a
 * Hashtable keyed result and progress_id. FromObject overwrites the zero defaults only for keys
 * that hold a double. ToObject writes both values as boxed int.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetTutorialResponseクラス
    /// 
	/// </summary>
    public class MessageGetTutorialResponse : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTutorialResponse"/> class.
        /// </summary>
        public MessageGetTutorialResponse( )
        {
            this.Result = 0;
            // A reply without progress_id leaves ProgressId at this 0.
            this.ProgressId = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTutorialResponse"/> class.
        /// </summary>
        public MessageGetTutorialResponse( int result, int progressId )
        {
            this.Result = result;
            this.ProgressId = progressId;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // MessageGetTutorialRequest returns this same string.
                return "get_tutorial";
            }
        }
        
        /// <summary>
        /// レスポンスコード
        /// </summary>
        /// <value>0：成功
        /// 200：通信エラー</value>
        public override int Result
        {
            get;
            set;
        }
        
        /// <summary>
        /// ProgressId is whatever integer arrives under progress_id, truncated from its double
        /// form.
        /// </summary>
        public int ProgressId
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetTutorialResponse FromObject( Hashtable rootObject )
        {
            MessageGetTutorialResponse message = new MessageGetTutorialResponse();
            
            // A null rootObject throws NullReferenceException here, so a table is required even
            // when it is empty.
            if( rootObject.ContainsKey("result") && rootObject["result"] is double )
            {
                message.Result = (int)(double)rootObject["result"];
            }
            
            if( rootObject.ContainsKey("progress_id") && rootObject["progress_id"] is double )
            {
                // The cast truncates toward zero, so 3.9 gives 3. A double beyond the int range
                // has no defined int result.
                message.ProgressId = (int)(double)rootObject["progress_id"];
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
            
            // The int written here would fail FromObject's is-double test if the table were parsed
            // back unchanged.
            messageObject.Add( "progress_id", this.ProgressId );
            
            return messageObject;
        }
    }
}
