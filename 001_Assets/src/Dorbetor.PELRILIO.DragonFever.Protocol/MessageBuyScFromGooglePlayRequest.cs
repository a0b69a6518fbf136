/*
 * Carries a receipt, a signature and a product id as strings for "buy_sc_from_google_play", mapped
 * to "receipt", "signature" and "product_id". Unlike the numeric messages, FromObject checks for
 * string values, so a number under any of these keys is ignored.
 */
using System.Collections;

// MessageBuyScFromGooglePlayRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 魔石購入（AndroidMarket用）リクエスト
	//--------------------------------------------------------------
	public class MessageBuyScFromGooglePlayRequest : BaseMessage
	{
		/// <summary>
		/// Fields start as string.Empty, so a parsed message that lacks a key reports an empty
		/// string rather than null.
		/// </summary>
		public MessageBuyScFromGooglePlayRequest()
		{
			Receipt = string.Empty;
			Signature = string.Empty;
			ProductId = string.Empty;
		}
		
		/// <summary>
		/// Arguments are stored as given. A null passed here is written out as a null value by
		/// ToObject, since a Hashtable accepts null values.
		/// </summary>
		public MessageBuyScFromGooglePlayRequest(string receipt, string signature, string productId)
		{
			Receipt = receipt;
			Signature = signature;
			ProductId = productId;
		}
		
			
		override public string MessageName { get { return "buy_sc_from_google_play"; } }
		
		public string Receipt { get; set; }
		public string Signature { get; set; }
		public string ProductId { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyScFromGooglePlayRequest FromObject(Hashtable rootObject)
		{
			MessageBuyScFromGooglePlayRequest message = new MessageBuyScFromGooglePlayRequest();
			
			if (rootObject.ContainsKey("receipt") && rootObject["receipt"] is string)
			{
				message.Receipt = (string)rootObject["receipt"];
			}
			if (rootObject.ContainsKey("signature") && rootObject["signature"] is string)
			{
				message.Signature = (string)rootObject["signature"];
			}
			if (rootObject.ContainsKey("product_id") && rootObject["product_id"] is string)
			{
				message.ProductId = (string)rootObject["product_id"];
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("receipt", Receipt);
			rootObject.Add("signature", Signature);
			rootObject.Add("product_id", ProductId);

			return rootObject;
		}
	}
}
