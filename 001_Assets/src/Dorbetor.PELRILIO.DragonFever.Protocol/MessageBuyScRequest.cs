/*
 * Carries a product id, receipt data and a transaction id as strings for "buy_sc", under the keys
 * "product_id", "receipt_data" and "transaction_id". FromObject takes a value only when it is a
 * string, and ToObject always writes all three keys.
 */
using System.Collections;

// MessageBuyScRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 魔石購入リクエスト
	//--------------------------------------------------------------
	public class MessageBuyScRequest : BaseMessage
	{
		/// <summary>
		/// The string.Empty defaults mean that a missing key parses to an empty string, not to
		/// null.
		/// </summary>
		public MessageBuyScRequest()
		{
			ProductId = string.Empty;
			ReceiptData = string.Empty;
			TransactionId = string.Empty;
		}
		
		public MessageBuyScRequest(string productId, string receiptData, string transactionId)
		{
			ProductId = productId;
			ReceiptData = receiptData;
			TransactionId = transactionId;
		}
		
			
		override public string MessageName { get { return "buy_sc"; } }
		
		// アイテムID
		public string ProductId { get; set; }
		// レシートデータ
		public string ReceiptData { get; set; }
		// トランザクションID
		public string TransactionId { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyScRequest FromObject(Hashtable rootObject)
		{
			MessageBuyScRequest message = new MessageBuyScRequest();
			
			// These key names differ from those of MessageBuyScFromGooglePlayRequest, which uses
			// "receipt" and "signature", so the two request types do not share a layout.
			if (rootObject.ContainsKey("product_id") && rootObject["product_id"] is string)
			{
				message.ProductId = (string)rootObject["product_id"];
			}
			if (rootObject.ContainsKey("receipt_data") && rootObject["receipt_data"] is string)
			{
				message.ReceiptData = (string)rootObject["receipt_data"];
			}
			if (rootObject.ContainsKey("transaction_id") && rootObject["transaction_id"] is string)
			{
				message.TransactionId = (string)rootObject["transaction_id"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("product_id", ProductId);
			rootObject.Add("receipt_data", ReceiptData);
			rootObject.Add("transaction_id", TransactionId);

			return rootObject;
		}
	}
}
