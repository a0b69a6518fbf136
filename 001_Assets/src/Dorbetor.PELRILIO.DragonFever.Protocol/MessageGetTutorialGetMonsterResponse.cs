/*
 * Wraps the get_tutorial_get_monster reply, a result code and a MonsterId, and converts it to and
 * from a Hashtable keyed result and monster_id. Parsing leaves a field at 0 when its key is absent
 * or not a double. Serializing writes both keys as int whatever Result holds.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetTutorialGetMonsterResponseクラス
    /// 
	/// </summary>
    public class MessageGetTutorialGetMonsterResponse : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTutorialGetMonsterResponse"/> class.
        /// </summary>
        public MessageGetTutorialGetMonsterResponse( )
        {
            this.Result = 0;
            // FromObject keeps this 0 when the reply has no monster_id, so an absent id and an id
            // of 0 look the same.
            this.MonsterId = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetTutorialGetMonsterResponse"/> class.
        /// </summary>
        /// <param name="monsterId">モンスターID（成功時のみ設定）</param>
        public MessageGetTutorialGetMonsterResponse( int result, int monsterId )
        {
            this.Result = result;
            this.MonsterId = monsterId;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // MessageGetTutorialGetMonsterRequest returns this same string.
                return "get_tutorial_get_monster";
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
        /// モンスターID（成功時のみ設定）
        /// </summary>
        public int MonsterId
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetTutorialGetMonsterResponse FromObject( Hashtable rootObject )
        {
            MessageGetTutorialGetMonsterResponse message = new MessageGetTutorialGetMonsterResponse();
            
            if( rootObject.ContainsKey("result") && rootObject["result"] is double )
            {
                message.Result = (int)(double)rootObject["result"];
            }
            
            // Only a boxed double passes this test. A string such as "12" or a boxed int is
            // ignored, and MonsterId keeps 0.
            if( rootObject.ContainsKey("monster_id") && rootObject["monster_id"] is double )
            {
                // The cast truncates toward zero, so 12.7 becomes 12.
                message.MonsterId = (int)(double)rootObject["monster_id"];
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
            
            // Both keys are written even on a non-zero Result, so a failure reply built from
            // defaults carries monster_id 0.
            messageObject.Add( "result", this.Result );
            
            messageObject.Add( "monster_id", this.MonsterId );
            
            return messageObject;
        }
    }
}
