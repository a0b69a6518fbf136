namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetSynthesisCampaignTimeRequestクラス
    /// 
	/// </summary>
    public class MessageGetSynthesisCampaignTimeRequest : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetSynthesisCampaignTimeRequest"/> class.
        /// </summary>
        public MessageGetSynthesisCampaignTimeRequest( )
        {
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // The response class uses the same name.
                return "get_synthesis_campaign_time";
            }
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetSynthesisCampaignTimeRequest FromObject( Hashtable rootObject )
        {
            // No fields are read, so rootObject is ignored and a null argument does not throw.
            return new MessageGetSynthesisCampaignTimeRequest();
        }
        
        /// <summary>
        /// Hashtableに変換します。
        /// </summary>
        /// <returns>作成されたHashtable</returns>
        public override Hashtable ToObject()
        {
            // The request body is always an empty table. Any key added here becomes part of what
            // is sent.
            Hashtable messageObject = new Hashtable();
            
            return messageObject;
        }
    }
}
