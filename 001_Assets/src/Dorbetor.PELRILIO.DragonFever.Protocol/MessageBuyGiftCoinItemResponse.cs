/*
 * Reads and writes the reply to "buy_gift_coin_item": a result code and CoinNum under "result" and
 * "coin_num". Each value is taken only from a double and truncated to int. Otherwise the
 * constructor's 0 remains, which cannot be told apart from a real 0.
 */
using System.Collections;

// MessageBuyGiftCoinItemResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 福コイン商品購入レスポンス
	//--------------------------------------------------------------
	public class MessageBuyGiftCoinItemResponse : BaseMessage
	{
		public MessageBuyGiftCoinItemResponse()
		{
			Result = 0;
			CoinNum = 0;
		}
		
		public MessageBuyGiftCoinItemResponse(int result, int coinNum)
		{
			Result = result;
			CoinNum = coinNum;
		}
		
			
		override public string MessageName { get { return "buy_gift_coin_item"; } }
		
		override public int Result { get; set; }
		// 交換後の福コイン数
		public int CoinNum { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyGiftCoinItemResponse FromObject(Hashtable rootObject)
		{
			MessageBuyGiftCoinItemResponse message = new MessageBuyGiftCoinItemResponse();
			
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}
			if (rootObject.ContainsKey("coin_num") && rootObject["coin_num"] is double)
			{
				message.CoinNum = (int)(double)rootObject["coin_num"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			// ToObject writes both keys on every call, even when they hold the defaults.
			rootObject.Add("result", Result);
			rootObject.Add("coin_num", CoinNum);

			return rootObject;
		}
	}
}
