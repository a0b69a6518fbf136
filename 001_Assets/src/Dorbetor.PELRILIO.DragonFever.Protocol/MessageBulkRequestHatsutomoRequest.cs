/*
 * Sends a list of user identifiers under "bulk_request_hatsutomo" and converts it to and from a
 * Hashtable under the key "user_identifiers". FromObject keeps only the double elements, and
 * ToObject copies the list into a new ArrayList.
 */
using System.Collections.Generic;
using System.Collections;

// MessageBulkRequestHatsutomoRequest
namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	//--------------------------------------------------------------
	// はつともリクエスト（一括）
	//--------------------------------------------------------------
	public class MessageBulkRequestHatsutomoRequest : BaseMessage
	{
		public MessageBulkRequestHatsutomoRequest()
		{
			UserIdentifiers = new List<long>();
		}
		
		/// <summary>
		/// The list is stored as passed, and it must not be null when ToObject runs.
		/// </summary>
		public MessageBulkRequestHatsutomoRequest(List<long> userIdentifiers)
		{
			UserIdentifiers = userIdentifiers;
		}
		
			
		override public string MessageName { get { return "bulk_request_hatsutomo"; } }
		
		// user_identifer
		public List<long> UserIdentifiers { get; set; }
		
		//--------------------------------------------------------------
		public static MessageBulkRequestHatsutomoRequest FromObject(Hashtable rootObject)
		{
			MessageBulkRequestHatsutomoRequest message = new MessageBulkRequestHatsutomoRequest();
			
			if (rootObject.ContainsKey("user_identifiers"))
			{
				ArrayList array = rootObject["user_identifiers"] as ArrayList;
				if (array != null)
				{
					foreach (var item in array)
					{
						if (item is double)
						{
							// Identifiers are cast to long, so whole numbers past the int range
							// survive. A fractional part is dropped, so 42.7 becomes 42.
							message.UserIdentifiers.Add((long)(double)item);
						}
					}
				}
			}

			return message;
		}

		public override Hashtable ToObject()
		{
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("user_identifiers", new ArrayList(UserIdentifiers));

			return rootObject;
		}
	}
}
