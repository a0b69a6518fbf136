/*
 * Identifies one gift coin item within an event for "buy_gift_coin_item" through two int ids, read
 * from and written to "gift_event_id" and "gift_coin_item_id". FromObject leaves an id at 0 when
 * its key is absent or not a double.
 */
using System.Collections;

// MessageBuyGiftCoinItemRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 福コイン商品購入リクエスト
	//--------------------------------------------------------------
	public class MessageBuyGiftCoinItemRequest : BaseMessage
	{
		public MessageBuyGiftCoinItemRequest()
		{
			GiftEventId = 0;
			GiftCoinItemId = 0;
		}
		
		/// <summary>
		/// Both ids are stored without checks, and nothing here ties the item id to the event id.
		/// </summary>
		public MessageBuyGiftCoinItemRequest(int giftEventId, int giftCoinItemId)
		{
			GiftEventId = giftEventId;
			GiftCoinItemId = giftCoinItemId;
		}
		
			
		override public string MessageName { get { return "buy_gift_coin_item"; } }
		
		// 福コインイベントID
		public int GiftEventId { get; set; }
		// 福コイン商品ID
		public int GiftCoinItemId { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyGiftCoinItemRequest FromObject(Hashtable rootObject)
		{
			MessageBuyGiftCoinItemRequest message = new MessageBuyGiftCoinItemRequest();
			
			if (rootObject.ContainsKey("gift_event_id") && rootObject["gift_event_id"] is double)
			{
				// The value is truncated toward zero, so 7.9 gives 7.
				message.GiftEventId = (int)(double)rootObject["gift_event_id"];
			}
			if (rootObject.ContainsKey("gift_coin_item_id") && rootObject["gift_coin_item_id"] is double)
			{
				message.GiftCoinItemId = (int)(double)rootObject["gift_coin_item_id"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("gift_event_id", GiftEventId);
			rootObject.Add("gift_coin_item_id", GiftCoinItemId);

			return rootObject;
		}
	}
}
