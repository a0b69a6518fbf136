/*
 * Parses and builds the reply to "buy_campaign_shop_item": a result code and BuyNum, under
 * "result" and "buy_num". Absent or non-double values keep 0, and values that are present are
 * truncated, so 3.0 yields 3.
 */
using System.Collections;

// MessageBuyCampaignShopItemResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// キャンペーン商品購入レスポンス
	//--------------------------------------------------------------
	public class MessageBuyCampaignShopItemResponse : BaseMessage
	{
		public MessageBuyCampaignShopItemResponse()
		{
			Result = 0;
			BuyNum = 0;
		}
		
		public MessageBuyCampaignShopItemResponse(int result, int buyNum)
		{
			Result = result;
			BuyNum = buyNum;
		}
		
			
		override public string MessageName { get { return "buy_campaign_shop_item"; } }
		
		/// <summary>
		/// This overrides a BaseMessage member, so code that holds the message as its base type
		/// reads this value.
		/// </summary>
		override public int Result { get; set; }
		// 購入回数
		public int BuyNum { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyCampaignShopItemResponse FromObject(Hashtable rootObject)
		{
			MessageBuyCampaignShopItemResponse message = new MessageBuyCampaignShopItemResponse();
			
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}
			if (rootObject.ContainsKey("buy_num") && rootObject["buy_num"] is double)
			{
				message.BuyNum = (int)(double)rootObject["buy_num"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			// Both values are written as boxed ints on every call, even when they still hold the
			// defaults.
			rootObject.Add("result", Result);
			rootObject.Add("buy_num", BuyNum);

			return rootObject;
		}
	}
}
