/*
 * Pairs a HatsutomoNum count with a nested MessagePresentGroupInfo, under the message name
 * hatsutomo_bonus_info. FromObject reads hatsutomo_num as a double and hands a present_group_info
 * Hashtable to MessagePresentGroupInfo.FromObject. ToObject nests that object's own ToObject
 * result under the same key.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージHatsutomoBonusInfoクラス
    /// 
	/// </summary>
    public class MessageHatsutomoBonusInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHatsutomoBonusInfo"/> class.
        /// </summary>
        public MessageHatsutomoBonusInfo( )
        {
            this.HatsutomoNum = 0;
            // A fresh MessagePresentGroupInfo is the default, so ToObject works on a parsed
            // instance even when present_group_info was missing.
            this.PresentGroupInfo = new MessagePresentGroupInfo();
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageHatsutomoBonusInfo"/> class.
        /// </summary>
        /// <param name="hatsutomoNum">初共闘回数</param>
        /// <param name="presentGroupInfo">プレゼント情報</param>
        public MessageHatsutomoBonusInfo( int hatsutomoNum, MessagePresentGroupInfo presentGroupInfo )
        {
            this.HatsutomoNum = hatsutomoNum;
            // A null presentGroupInfo is stored as is, and ToObject then throws
            // NullReferenceException when it calls ToObject on it.
            this.PresentGroupInfo = presentGroupInfo;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "hatsutomo_bonus_info";
            }
        }
        
        /// <summary>
        /// 初共闘回数
        /// </summary>
        public int HatsutomoNum
        {
            get;
            set;
        }
        
        /// <summary>
        /// プレゼント情報
        /// </summary>
        public MessagePresentGroupInfo PresentGroupInfo
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageHatsutomoBonusInfo FromObject( Hashtable rootObject )
        {
            MessageHatsutomoBonusInfo message = new MessageHatsutomoBonusInfo();
            
            if( rootObject.ContainsKey("hatsutomo_num") && rootObject["hatsutomo_num"] is double )
            {
                // The cast truncates toward zero, so 3.9 gives 3. A non-double value keeps 0.
                message.HatsutomoNum = (int)(double)rootObject["hatsutomo_num"];
            }
            
            // Only a nested Hashtable is parsed. An ArrayList, string or null under this key keeps
            // the default empty group.
            if( rootObject.ContainsKey("present_group_info") && rootObject["present_group_info"] is Hashtable )
            {
                // The `as` cast cannot yield null here because the `is` test above passed, so the
                // nested parser always receives a table.
                message.PresentGroupInfo = MessagePresentGroupInfo.FromObject( rootObject["present_group_info"] as Hashtable );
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
            
            messageObject.Add( "hatsutomo_num", this.HatsutomoNum );
            
            // This nests a Hashtable inside a Hashtable, so the result is a two-level tree rather
            // than a flat map.
            messageObject.Add( "present_group_info", this.PresentGroupInfo.ToObject() );
            
            return messageObject;
        }
    }
}
