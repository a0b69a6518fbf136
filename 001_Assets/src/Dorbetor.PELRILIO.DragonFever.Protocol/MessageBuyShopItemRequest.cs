/*
 * Sends one shop item id for "buy_shop_item" under "shop_item_id". It follows the same rule as the
 * other numeric requests: read as a double, written as an int.
 */
using System.Collections;

// MessageBuyShopItemRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 商品購入リクエスト
	//--------------------------------------------------------------
	public class MessageBuyShopItemRequest : BaseMessage
	{
		public MessageBuyShopItemRequest()
		{
			ShopItemId = 0;
		}
		
		/// <summary>
		/// There is no range check, so zero or negative ids are stored and sent as given.
		/// </summary>
		public MessageBuyShopItemRequest(int shopItemId)
		{
			ShopItemId = shopItemId;
		}
		
			
		override public string MessageName { get { return "buy_shop_item"; } }
		
		public int ShopItemId { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyShopItemRequest FromObject(Hashtable rootObject)
		{
			MessageBuyShopItemRequest message = new MessageBuyShopItemRequest();
			
			if (rootObject.ContainsKey("shop_item_id") && rootObject["shop_item_id"] is double)
			{
				// The value is truncated toward zero, so 9.99 yields 9, and a missing key keeps 0.
				message.ShopItemId = (int)(double)rootObject["shop_item_id"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("shop_item_id", ShopItemId);

			return rootObject;
		}
	}
}
