/*
 * Holds four bool flags (Coins, Present, Gem and Big) and a nested MessagePresentGroupInfo, under
 * the message name login_bonus_info. FromObject reads each flag from a number, true only when that
 * number truncates to 1, and parses present_info through MessagePresentGroupInfo.FromObject.
 * ToObject writes the flags as bool and nests the group's own Hashtable.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージLoginBonusInfoクラス
    /// 
	/// </summary>
    public class MessageLoginBonusInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLoginBonusInfo"/> class.
        /// </summary>
        public MessageLoginBonusInfo( )
        {
            // A missing or non-numeric flag key leaves the flag false.
            this.Coins = false;
            this.Present = false;
            this.Gem = false;
            this.Big = false;
            // The default group lets ToObject run on a parsed instance even without present_info.
            this.PresentInfo = new MessagePresentGroupInfo();
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageLoginBonusInfo"/> class.
        /// </summary>
        /// <param name="coins">コインthemプレゼント獲得フラグ。true=獲得済み、false=未獲得</param>
        /// <param name="present">プレゼントアイテムBOXプレゼント獲得フラグ。true=獲得済み、false=未獲得</param>
        /// <param name="gem">ジェムプレゼント獲得フラグ。true=獲得済み、false=未獲得</param>
        /// <param name="big">BIGログインボーナスプレゼント獲得フラグ。true=獲得済み、false=未獲得</param>
        /// <param name="presentInfo">プレゼント情報</param>
        public MessageLoginBonusInfo( bool coins, bool present, bool gem, bool big, MessagePresentGroupInfo presentInfo )
        {
            this.Coins = coins;
            this.Present = present;
            this.Gem = gem;
            this.Big = big;
            // A null presentInfo is kept, and ToObject then throws NullReferenceException.
            this.PresentInfo = presentInfo;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "login_bonus_info";
            }
        }
        
        /// <summary>
        /// コインthemプレゼント獲得フラグ。true=獲得済み、false=未獲得
        /// </summary>
        public bool Coins
        {
            get;
            set;
        }
        
        /// <summary>
        /// プレゼントアイテムBOXプレゼント獲得フラグ。true=獲得済み、false=未獲得
        /// </summary>
        public bool Present
        {
            get;
            set;
        }
        
        /// <summary>
        /// ジェムプレゼント獲得フラグ。true=獲得済み、false=未獲得
        /// </summary>
        public bool Gem
        {
            get;
            set;
        }
        
        /// <summary>
        /// BIGログインボーナスプレゼント獲得フラグ。true=獲得済み、false=未獲得
        /// </summary>
        public bool Big
        {
            get;
            set;
        }
        
        /// <summary>
        /// プレゼント情報
        /// </summary>
        public MessagePresentGroupInfo PresentInfo
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageLoginBonusInfo FromObject( Hashtable rootObject )
        {
            MessageLoginBonusInfo message = new MessageLoginBonusInfo();
            
            // A boxed bool fails the is-double test, so a true sent as a bool is ignored and Coins
            // stays false.
            if( rootObject.ContainsKey("coins") && rootObject["coins"] is double )
            {
                // The double is truncated before the comparison, so 1.0 and 1.7 give true, while
                // 0, 2.0 and 0.9 give false.
                message.Coins = (int)(double)rootObject["coins"] == 1;
            }
            
            if( rootObject.ContainsKey("present") && rootObject["present"] is double )
            {
                message.Present = (int)(double)rootObject["present"] == 1;
            }
            
            if( rootObject.ContainsKey("gem") && rootObject["gem"] is double )
            {
                message.Gem = (int)(double)rootObject["gem"] == 1;
            }
            
            if( rootObject.ContainsKey("big") && rootObject["big"] is double )
            {
                // The same rule holds for Big: only a truncated value of exactly 1 sets it.
                message.Big = (int)(double)rootObject["big"] == 1;
            }
            
            if( rootObject.ContainsKey("present_info") && rootObject["present_info"] is Hashtable )
            {
                // Only a nested Hashtable is parsed; anything else keeps the default empty group.
                message.PresentInfo = MessagePresentGroupInfo.FromObject( rootObject["present_info"] as Hashtable );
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
            
            // Flags go out as bool, not 0 or 1, so this table fed back into FromObject would read
            // every flag as false.
            messageObject.Add( "coins", this.Coins );
            
            messageObject.Add( "present", this.Present );
            
            messageObject.Add( "gem", this.Gem );
            
            messageObject.Add( "big", this.Big );
            
            // The nested group is serialized through its own ToObject, making present_info a
            // Hashtable inside this one.
            messageObject.Add( "present_info", this.PresentInfo.ToObject() );
            
            return messageObject;
        }
    }
}
