/*
 * Request naming the item to use by its id. It is converted to and from a Hashtable under the key
 * item_id.
 */
using System.Collections;
using UnityEngine;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageUseItemRequest : BaseMessage
	{
		public MessageUseItemRequest(){
			ItemId		= 0;
		}
		
		public MessageUseItemRequest(
			int itemId
		){
			ItemId		= itemId;
		}
		
		public override string MessageName {
			get { return "use_item";}
		}
		
		public int ItemId { get; set;}

		
		/// <summary>
		/// If item_id is absent or not a double, the id stays 0. A value such as 12.0 becomes 12.
		/// </summary>
		public static MessageUseItemRequest FromObject(Hashtable rootObject) {
			MessageUseItemRequest message = new MessageUseItemRequest();
		
			if(rootObject.ContainsKey("item_id") && rootObject["item_id"] is double){
				message.ItemId		= (int)(double)rootObject["item_id"];
			}
		
			return message;
		}
		
		public override Hashtable ToObject() {
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("item_id", ItemId);
		
			return rootObject;
		}
	}
}
