/*
 * Describes one gift card entry (GiftCardId, Name and a Num count) as a BaseMessage named
 * gift_card_info, with no Result code. It maps that entry to and from a Hashtable keyed
 * gift_card_id, name and num. FromObject fills only the fields whose keys hold the expected type
 * and keeps the constructor defaults for the rest. ToObject writes all three keys.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGiftCardInfoクラス
    /// 
	/// </summary>
    public class MessageGiftCardInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGiftCardInfo"/> class.
        /// </summary>
        public MessageGiftCardInfo( )
        {
            this.GiftCardId = 0;
            // Name starts empty rather than null, so a parsed entry without a string name still
            // has a usable string.
            this.Name = string.Empty;
            this.Num = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGiftCardInfo"/> class.
        /// </summary>
        /// <param name="giftCardId">プレゼントカードID</param>
        /// <param name="name">表示名</param>
        /// <param name="num">所持数</param>
        public MessageGiftCardInfo( int giftCardId, string name, int num )
        {
            this.GiftCardId = giftCardId;
            // No null check is made, so a null name is stored as is and later written under name.
            this.Name = name;
            this.Num = num;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "gift_card_info";
            }
        }
        
        /// <summary>
        /// プレゼントカードID
        /// </summary>
        public int GiftCardId
        {
            get;
            set;
        }
        
        /// <summary>
        /// 表示名
        /// </summary>
        public string Name
        {
            get;
            set;
        }
        
        /// <summary>
        /// 所持数
        /// </summary>
        public int Num
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGiftCardInfo FromObject( Hashtable rootObject )
        {
            MessageGiftCardInfo message = new MessageGiftCardInfo();
            
            // Numbers must arrive boxed as double; an int, string or missing value leaves
            // GiftCardId at 0.
            if( rootObject.ContainsKey("gift_card_id") && rootObject["gift_card_id"] is double )
            {
                message.GiftCardId = (int)(double)rootObject["gift_card_id"];
            }
            
            // A null or non-string name fails this test, and Name stays string.Empty.
            if( rootObject.ContainsKey("name") && rootObject["name"] is string )
            {
                message.Name = (string)rootObject["name"];
            }
            
            if( rootObject.ContainsKey("num") && rootObject["num"] is double )
            {
                // The cast truncates toward zero, so 5.6 becomes 5. A negative count is accepted
                // unchanged.
                message.Num = (int)(double)rootObject["num"];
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
            
            // Numbers are stored as int, unlike the doubles FromObject accepts.
            messageObject.Add( "gift_card_id", this.GiftCardId );
            
            // Hashtable allows null values, so this Add does not fail when Name is null.
            messageObject.Add( "name", this.Name );
            
            messageObject.Add( "num", this.Num );
            
            return messageObject;
        }
    }
}
