/*
 * Response to the use item request, sharing its MessageName. It carries a result code, an item
 * number and a change value, each read from and written to a Hashtable.
 */
using System.Collections;
using UnityEngine;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageUseItemResponse : BaseMessage
	{
		public MessageUseItemResponse(){
			Result		= 0;
			ItemNum		= 0;
			ChangeValue		= 0;
		}
		
		public MessageUseItemResponse(
			int result, 
			int itemNum, 
			int changeValue
		){
			Result		= result;
			ItemNum		= itemNum;
			ChangeValue		= changeValue;
		}
		
		public override string MessageName {
			get { return "use_item";}
		}
		
		public override int Result { get; set;}
		public int ItemNum { get; set;}
		public int ChangeValue { get; set;}

		
		/// <summary>
		/// Each of the three keys is checked on its own, so a partial table fills only the fields
		/// it contains. Fractions are truncated, so 3.6 reads as 3.
		/// </summary>
		public static MessageUseItemResponse FromObject(Hashtable rootObject) {
			MessageUseItemResponse message = new MessageUseItemResponse();
		
			if(rootObject.ContainsKey("result") && rootObject["result"] is double){
				message.Result		= (int)(double)rootObject["result"];
			}
		
			if(rootObject.ContainsKey("item_num") && rootObject["item_num"] is double){
				message.ItemNum		= (int)(double)rootObject["item_num"];
			}
		
			if(rootObject.ContainsKey("change_value") && rootObject["change_value"] is double){
				message.ChangeValue		= (int)(double)rootObject["change_value"];
			}
		
			return message;
		}
		
		/// <summary>
		/// All three keys are always written as ints.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("result", Result);
			rootObject.Add("item_num", ItemNum);
			rootObject.Add("change_value", ChangeValue);
		
			return rootObject;
		}
	}
}
