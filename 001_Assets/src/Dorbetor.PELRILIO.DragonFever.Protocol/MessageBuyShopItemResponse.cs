/*
 * Carries only the result code for "buy_shop_item", converted to and from the key "result".
 */
using System.Collections;

// MessageBuyShopItemResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 商品購入レスポンス
	//--------------------------------------------------------------
	public class MessageBuyShopItemResponse : BaseMessage
	{
		public MessageBuyShopItemResponse()
		{
			Result = 0;
		}
		
		public MessageBuyShopItemResponse(int result)
		{
			Result = result;
		}
		
			
		override public string MessageName { get { return "buy_shop_item"; } }
		
		override public int Result { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyShopItemResponse FromObject(Hashtable rootObject)
		{
			MessageBuyShopItemResponse message = new MessageBuyShopItemResponse();
			
			// Result is taken only from a double and truncated toward zero. An absent key or any
			// other type leaves 0.
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			// The value is written as a boxed int. Add cannot collide here because the table was
			// just created.
			rootObject.Add("result", Result);

			return rootObject;
		}
	}
}
