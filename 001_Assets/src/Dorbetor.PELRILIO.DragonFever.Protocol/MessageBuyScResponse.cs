/*
 * Holds the reply to "buy_sc": a result code, the int Sc and a nested MessagePresentGroupInfo,
 * under the same keys as MessageBuyScFromGooglePlayResponse. FromObject keeps the defaults for
 * absent or mistyped keys. It hands a Hashtable found under "present" to
 * MessagePresentGroupInfo.FromObject.
 */
using System.Collections;

// MessageBuyScResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 魔石購入レスポンス
	//--------------------------------------------------------------
	public class MessageBuyScResponse : BaseMessage
	{
		public MessageBuyScResponse()
		{
			Result = 0;
			Sc = 0;
			Present = new MessagePresentGroupInfo();
		}
		
		public MessageBuyScResponse(int result, int sc, MessagePresentGroupInfo present)
		{
			Result = result;
			Sc = sc;
			Present = present;
		}
		
			
		override public string MessageName { get { return "buy_sc"; } }
		
		override public int Result { get; set; }
		// 魔石数
		public int Sc { get; set; }
		// プレゼント情報
		public MessagePresentGroupInfo Present { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyScResponse FromObject(Hashtable rootObject)
		{
			MessageBuyScResponse message = new MessageBuyScResponse();
			
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}
			if (rootObject.ContainsKey("sc") && rootObject["sc"] is double)
			{
				message.Sc = (int)(double)rootObject["sc"];
			}
			// A "present" value that is not a Hashtable leaves the default empty instance in place
			// rather than null.
			if (rootObject.ContainsKey("present") && rootObject["present"] is Hashtable)
			{
				message.Present = MessagePresentGroupInfo.FromObject(rootObject["present"] as Hashtable);
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			 
			rootObject.Add("result", Result);
			rootObject.Add("sc", Sc);
			// Present must be non-null here. The default constructor ensures this unless a caller
			// assigns null.
			rootObject.Add("present", Present.ToObject());

			return rootObject;
		}
	}
}
