/*
 * Describes one gift coin item entry, with an id, a Name, a ResourceType code and a CoinNum count,
 * under the message name gift_coin_item_info. It converts that entry to and from a Hashtable keyed
 * gift_coin_item_id, name, resource_type and coin_num. FromObject copies each value only when the
 * key holds the expected type, a double for the numbers and a string for name. ToObject writes all
 * four keys, the numbers as int.
 */
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	using System.Collections;
	
	/// <summary>
	/// 
    /// メッセージGiftCoinItemInfoクラス
    /// 
	/// </summary>
    public class MessageGiftCoinItemInfo : BaseMessage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGiftCoinItemInfo"/> class.
        /// </summary>
        public MessageGiftCoinItemInfo( )
        {
            // These defaults survive parsing for any key that is missing or mistyped, so an empty
            // table yields id 0, empty name, type 0 and count 0.
            this.GiftCoinItemId = 0;
            this.Name = string.Empty;
            this.ResourceType = 0;
            this.CoinNum = 0;
        }
        
        
        /// <summary>
        /// Initializes a new instance of the <see cref="MessageGiftCoinItemInfo"/> class.
        /// </summary>
        /// <param name="giftCoinItemId">プレゼントカードID</param>
        /// <param name="name">表示名</param>
        /// <param name="resourceType">リソース種別</param>
        /// <param name="coinNum">所持数</param>
        public MessageGiftCoinItemInfo( int giftCoinItemId, string name, int resourceType, int coinNum )
        {
            this.GiftCoinItemId = giftCoinItemId;
            // The name is stored without a null check, so a null here reaches ToObject as a null
            // value.
            this.Name = name;
            this.ResourceType = resourceType;
            this.CoinNum = coinNum;
        }
        
        /// <summary>
        /// メッセージ名
        /// </summary>
        public override string MessageName
        {
            get
            {
                return "gift_coin_item_info";
            }
        }
        
        /// <summary>
        /// プレゼントカードID
        /// </summary>
        public int GiftCoinItemId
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
        /// リソース種別
        /// </summary>
        public int ResourceType
        {
            get;
            set;
        }
        
        /// <summary>
        /// 所持数
        /// </summary>
        public int CoinNum
        {
            get;
            set;
        }
        
        /// <summary>
        /// HashtableからMessageインスタンスを作成します。
        /// </summary>
        /// <param name="rootObject">変換元のHashtable</param>
        /// <returns>作成されたMessageインスタンス</returns>
        public static MessageGiftCoinItemInfo FromObject( Hashtable rootObject )
        {
            MessageGiftCoinItemInfo message = new MessageGiftCoinItemInfo();
            
            // A null rootObject throws NullReferenceException at this first lookup. An empty table
            // is fine and returns the defaults.
            if( rootObject.ContainsKey("gift_coin_item_id") && rootObject["gift_coin_item_id"] is double )
            {
                message.GiftCoinItemId = (int)(double)rootObject["gift_coin_item_id"];
            }
            
            // Only a string passes; a null or numeric name leaves string.Empty in place.
            if( rootObject.ContainsKey("name") && rootObject["name"] is string )
            {
                message.Name = (string)rootObject["name"];
            }
            
            if( rootObject.ContainsKey("resource_type") && rootObject["resource_type"] is double )
            {
                // No check limits ResourceType to known codes, so any integer truncated from the
                // double is accepted; 2.0 gives 2.
                message.ResourceType = (int)(double)rootObject["resource_type"];
            }
            
            if( rootObject.ContainsKey("coin_num") && rootObject["coin_num"] is double )
            {
                // The cast truncates toward zero, so 99.99 gives 99. A double beyond the int range
                // has no defined int result in an unchecked context.
                message.CoinNum = (int)(double)rootObject["coin_num"];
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
            
            // Each key is distinct, so none of these Add calls can throw for a duplicate.
            messageObject.Add( "gift_coin_item_id", this.GiftCoinItemId );
            
            messageObject.Add( "name", this.Name );
            
            messageObject.Add( "resource_type", this.ResourceType );
            
            // CoinNum goes out as int, so this table fed straight back into FromObject would leave
            // coin_num at 0.
            messageObject.Add( "coin_num", this.CoinNum );
            
            return messageObject;
        }
    }
}
