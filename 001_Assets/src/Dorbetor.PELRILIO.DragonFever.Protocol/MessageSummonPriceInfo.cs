/*
 * Holds one price entry for a summon: a count, a resource type, a price and a full price.
 * MessageSummonInfo uses it for both its single and its multiple price. Converts to and from a
 * Hashtable in the same way as the other protocol messages.
 */
using System.Collections;
using UnityEngine;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageSummonPriceInfo : BaseMessage
	{
		public MessageSummonPriceInfo(){
			Count		= 0;
			ResourceType		= 0;
			Price		= 0;
			FullPrice		= 0;
		}
		
		public MessageSummonPriceInfo(
			int count, 
			int resourceType, 
			int price, 
			int fullPrice
		){
			Count		= count;
			ResourceType		= resourceType;
			Price		= price;
			FullPrice		= fullPrice;
		}
		
		
		public override string MessageName {
			get { return "summon_price_info";}
		}
		
		public int Count { get; set;}
		public int ResourceType { get; set;}
		public int Price { get; set;}
		public int FullPrice { get; set;}

		
		/// <summary>
		/// Keys that are missing or hold a non-double value leave the field at 0. Present values
		/// are truncated, so a price of 150.7 reads as 150.
		/// </summary>
		public static MessageSummonPriceInfo FromObject(Hashtable rootObject) {
			MessageSummonPriceInfo message = new MessageSummonPriceInfo();
		
			if(rootObject.ContainsKey("count") && rootObject["count"] is double){
				message.Count		= (int)(double)rootObject["count"];
			}
		
			if(rootObject.ContainsKey("resource_type") && rootObject["resource_type"] is double){
				message.ResourceType		= (int)(double)rootObject["resource_type"];
			}
		
			if(rootObject.ContainsKey("price") && rootObject["price"] is double){
				message.Price		= (int)(double)rootObject["price"];
			}
		
			if(rootObject.ContainsKey("full_price") && rootObject["full_price"] is double){
				message.FullPrice		= (int)(double)rootObject["full_price"];
			}
		
			return message;
		}
		
		/// <summary>
		/// All four keys are always written, including fields still at 0.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("count", Count);
			rootObject.Add("resource_type", ResourceType);
			rootObject.Add("price", Price);
			rootObject.Add("full_price", FullPrice);
		
			return rootObject;
		}
	}
}
