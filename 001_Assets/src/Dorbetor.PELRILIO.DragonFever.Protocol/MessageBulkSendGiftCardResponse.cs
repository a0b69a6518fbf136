/*
 * Returns the result code and the count Num for "bulk_send_gift_card", mapping them to the keys
 * "result" and "num". Each field is read only when it is present as a double, and it is then
 * truncated to int. Otherwise the constructor default of 0 stays.
 */
using System.Collections;

// MessageBulkSendGiftCardResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// プレゼント全受け取りレスポンス
	//--------------------------------------------------------------
	public class MessageBulkSendGiftCardResponse : BaseMessage
	{
		public MessageBulkSendGiftCardResponse()
		{
			Result = 0;
			Num = 0;
		}
		
		public MessageBulkSendGiftCardResponse(int result, int num)
		{
			Result = result;
			Num = num;
		}
		
			
		override public string MessageName { get { return "bulk_send_gift_card"; } }
		
		override public int Result { get; set; }
		// プレゼント個数
		public int Num { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBulkSendGiftCardResponse FromObject(Hashtable rootObject)
		{
			MessageBulkSendGiftCardResponse message = new MessageBulkSendGiftCardResponse();
			
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}
			// After parsing, an explicit num of 0 and an absent num look the same, since both
			// leave 0.
			if (rootObject.ContainsKey("num") && rootObject["num"] is double)
			{
				message.Num = (int)(double)rootObject["num"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			rootObject.Add("result", Result);
			rootObject.Add("num", Num);

			return rootObject;
		}
	}
}
