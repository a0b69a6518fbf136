/*
 * Carries the item type, the campaign item id and the price for "buy_campaign_shop_item", each
 * mapped to its own snake_case Hashtable key. FromObject starts from zeros and overwrites only the
 * fields whose values are doubles. ToObject always writes all three keys as ints.
 */
using System.Collections;

// MessageBuyCampaignShopItemRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// キャンペーン商品購入リクエスト
	//--------------------------------------------------------------
	public class MessageBuyCampaignShopItemRequest : BaseMessage
	{
		public MessageBuyCampaignShopItemRequest()
		{
			ItemType = 0;
			CampaignShopItemId = 0;
			Price = 0;
		}
		
		/// <summary>
		/// Values are stored as given with no range check, so zero or negative ids pass through
		/// unchanged.
		/// </summary>
		public MessageBuyCampaignShopItemRequest(int itemType, int campaignShopItemId, int price)
		{
			ItemType = itemType;
			CampaignShopItemId = campaignShopItemId;
			Price = price;
		}
		
			
		override public string MessageName { get { return "buy_campaign_shop_item"; } }
		
		// 商品種別
		public int ItemType { get; set; }
		// キャンペーン商品ID
		public int CampaignShopItemId { get; set; }
		// 販売金額
		public int Price { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyCampaignShopItemRequest FromObject(Hashtable rootObject)
		{
			MessageBuyCampaignShopItemRequest message = new MessageBuyCampaignShopItemRequest();
			
			if (rootObject.ContainsKey("item_type") && rootObject["item_type"] is double)
			{
				message.ItemType = (int)(double)rootObject["item_type"];
			}
			if (rootObject.ContainsKey("campaign_shop_item_id") && rootObject["campaign_shop_item_id"] is double)
			{
				message.CampaignShopItemId = (int)(double)rootObject["campaign_shop_item_id"];
			}
			// Truncation applies here too, so a price of 120.6 becomes 120. A string "120" is
			// ignored and leaves 0.
			if (rootObject.ContainsKey("price") && rootObject["price"] is double)
			{
				message.Price = (int)(double)rootObject["price"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			// Hashtable.Add throws on a repeated key, and each key here is written once.
			rootObject.Add("item_type", ItemType);
			rootObject.Add("campaign_shop_item_id", CampaignShopItemId);
			rootObject.Add("price", Price);

			return rootObject;
		}
	}
}
