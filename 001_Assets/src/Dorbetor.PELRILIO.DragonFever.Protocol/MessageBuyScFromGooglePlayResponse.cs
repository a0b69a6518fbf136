/*
 * Parses and builds the reply to "buy_sc_from_google_play": a result code, the int Sc and a nested
 * MessagePresentGroupInfo under "present". Numbers are read from doubles and truncated. The nested
 * object is handed to MessagePresentGroupInfo.FromObject only when it is a Hashtable.
 */
using System.Collections;

// MessageBuyScFromGooglePlayResponse
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// 魔石購入（AndroidMarket用）レスポンス
	//--------------------------------------------------------------
	public class MessageBuyScFromGooglePlayResponse : BaseMessage
	{
		public MessageBuyScFromGooglePlayResponse()
		{
			Result = 0;
			Sc = 0;
			// Present starts as a new instance, so ToObject can call Present.ToObject even when no
			// "present" key was parsed.
			Present = new MessagePresentGroupInfo();
		}
		
		/// <summary>
		/// Present must not be null if ToObject is to be called, because ToObject calls a method on
		/// it.
		/// </summary>
		public MessageBuyScFromGooglePlayResponse(int result, int sc, MessagePresentGroupInfo present)
		{
			Result = result;
			Sc = sc;
			Present = present;
		}
		
			
		override public string MessageName { get { return "buy_sc_from_google_play"; } }
		
		override public int Result { get; set; }
		public int Sc { get; set; }
		public MessagePresentGroupInfo Present { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBuyScFromGooglePlayResponse FromObject(Hashtable rootObject)
		{
			MessageBuyScFromGooglePlayResponse message = new MessageBuyScFromGooglePlayResponse();
			
			if (rootObject.ContainsKey("result") && rootObject["result"] is double)
			{
				message.Result = (int)(double)rootObject["result"];
			}
			if (rootObject.ContainsKey("sc") && rootObject["sc"] is double)
			{
				message.Sc = (int)(double)rootObject["sc"];
			}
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
			rootObject.Add("present", Present.ToObject());

			return rootObject;
		}
	}
}
