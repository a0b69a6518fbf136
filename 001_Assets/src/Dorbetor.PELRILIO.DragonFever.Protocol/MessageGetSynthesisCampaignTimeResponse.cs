/*
 * Holds the reply to get_synthesis_campaign_time: a result code plus the integers GreatSec and
 * SkillSec. It converts that reply to and from a Hashtable keyed result, great_sec and skill_sec.
 * FromObject starts from a default instance and overwrites a field only when its key is present
 * and holds a double, so missing or mistyped keys leave 0. ToObject writes all three keys back as
 * boxed int values.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGetSynthesisCampaignTimeResponseクラス
    /// 
	/// </summary>
    public class MessageGetSynthesisCampaignTimeResponse : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetSynthesisCampaignTimeResponse"/> class.
        /// </summary>
        public MessageGetSynthesisCampaignTimeResponse( )
        {
            // These zeros are what FromObject leaves in place for any key the table lacks, so a
            // reply with no result key reads as code 0.
            this.Result = 0;
            this.GreatSec = 0;
            this.SkillSec = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGetSynthesisCampaignTimeResponse"/> class.
        /// </summary>
        /// <param name="greatSec">GREAT発生キャンペーン終了時刻</param>
        /// <param name="skillSec">スキル発生キャンペーン終了時刻</param>
        public MessageGetSynthesisCampaignTimeResponse( int result, int greatSec, int skillSec )
        {
            this.Result = result;
            this.GreatSec = greatSec;
            this.SkillSec = skillSec;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                // MessageGetSynthesisCampaignTimeRequest returns this same string.
                return "get_synthesis_campaign_time";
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
        /// GREAT発生キャンペーン終了時刻
        /// </summary>
        public int GreatSec
        {
            get;
            set;
        }
        
        /// <summary>
        /// スキル発生キャンペーン終了時刻
        /// </summary>
        public int SkillSec
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGetSynthesisCampaignTimeResponse FromObject( Hashtable rootObject )
        {
            MessageGetSynthesisCampaignTimeResponse message = new MessageGetSynthesisCampaignTimeResponse();
            
            // A null rootObject throws NullReferenceException at this first ContainsKey, so
            // callers must pass a table. Numbers must be boxed as double, because a boxed int
            // fails the is-double test and is skipped.
            if( rootObject.ContainsKey("result") && rootObject["result"] is double )
            {
                message.Result = (int)(double)rootObject["result"];
            }
            
            if( rootObject.ContainsKey("great_sec") && rootObject["great_sec"] is double )
            {
                // The cast truncates toward zero, so 42.9 becomes 42. A double outside the int
                // range has no defined int result in an unchecked context.
                message.GreatSec = (int)(double)rootObject["great_sec"];
            }
            
            if( rootObject.ContainsKey("skill_sec") && rootObject["skill_sec"] is double )
            {
                message.SkillSec = (int)(double)rootObject["skill_sec"];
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
            
            // Values go in as int, not double, so this table handed straight back to FromObject
            // would keep the defaults. Each key is added once, so Add never meets a duplicate.
            messageObject.Add( "result", this.Result );
            
            messageObject.Add( "great_sec", this.GreatSec );
            
            messageObject.Add( "skill_sec", this.SkillSec );
            
            return messageObject;
        }
    }
}
