/*
 * Holds one summon offer: ids, two price entries, a gift group, featured monster ids, an end
 * value, a text message and a see-all flag. FromObject builds it from a parsed Hashtable in which
 * numbers arrive as doubles, and ToObject writes it back as a Hashtable. Nested price and gift
 * objects convert themselves through their own FromObject and ToObject, so one call on this class
 * converts the whole tree. Keys that are absent or of an unexpected type keep the defaults set by
 * the parameterless constructor.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageSummonInfo : BaseMessage
	{
		/// <summary>
		/// Nested objects and the list start non-null, so FromObject can append to
		/// FeaturedMonsterIds and ToObject can call ToObject on each nested object.
		/// </summary>
		public MessageSummonInfo(){
			GachaId		= 0;
			GachaType		= 0;
			ResourceType		= 0;
			SinglePrice = new MessageSummonPriceInfo();
			MultiplePrice = new MessageSummonPriceInfo();
			Gift = new MessagePresentGroupInfo();
			FeaturedMonsterIds	= new List<int>();
			EndAt		= 0;
			Message		= String.Empty;
			ShowSeeAll		= false;
		}
		
		/// <summary>
		/// References are stored as given and are not copied; a null argument is accepted here but
		/// makes ToObject throw later.
		/// </summary>
		public MessageSummonInfo(
			int gachaId, 
			int gachaType, 
			int resourceType, 
			MessageSummonPriceInfo singlePrice, 
			MessageSummonPriceInfo multiplePrice, 
			MessagePresentGroupInfo gift, 
			List<int> featuredMonsterIds, 
			long endAt, 
			string message, 
			bool showSeeAll
		){
			GachaId		= gachaId;
			GachaType		= gachaType;
			ResourceType		= resourceType;
			SinglePrice		= singlePrice;
			MultiplePrice		= multiplePrice;
			Gift 	= gift;
			FeaturedMonsterIds		= featuredMonsterIds;
			EndAt		= endAt;
			Message		= message;
			ShowSeeAll		= showSeeAll;
		}
		
		
		public override string MessageName {
			get { return "summon_info";}
		}
		
		public int GachaId { get; set;}
		public int GachaType { get; set;}
		public int ResourceType { get; set;}
		public MessageSummonPriceInfo SinglePrice { get; set;}
		public MessageSummonPriceInfo MultiplePrice { get; set;}
		public MessagePresentGroupInfo Gift { get; set;}
		public List<int> FeaturedMonsterIds { get; set;}
		public long EndAt { get; set;}
		public string Message { get; set;}
		public bool ShowSeeAll { get; set;}

		
		/// <summary>
		/// Each field is read only when its key exists and its value has the expected runtime type;
		/// otherwise the default stays, so a malformed entry never throws.
		/// </summary>
		public static MessageSummonInfo FromObject(Hashtable rootObject) {
			MessageSummonInfo message = new MessageSummonInfo();
		
			if(rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double){
				// The double-to-int cast truncates toward zero, so 7.9 becomes 7 and -2.5 becomes
				// -2.
				message.GachaId		= (int)(double)rootObject["gacha_id"];
			}
		
			if(rootObject.ContainsKey("gacha_type") && rootObject["gacha_type"] is double){
				message.GachaType		= (int)(double)rootObject["gacha_type"];
			}
		
			if(rootObject.ContainsKey("resource_type") && rootObject["resource_type"] is double){
				message.ResourceType		= (int)(double)rootObject["resource_type"];
			}
		
			if(rootObject.ContainsKey("single_price") && rootObject["single_price"] is Hashtable){
				message.SinglePrice		= MessageSummonPriceInfo.FromObject((Hashtable)rootObject["single_price"]);
			}
		
			if(rootObject.ContainsKey("multiple_price") && rootObject["multiple_price"] is Hashtable){
				message.MultiplePrice		= MessageSummonPriceInfo.FromObject((Hashtable)rootObject["multiple_price"]);
			}
		
			if(rootObject.ContainsKey("gift") && rootObject["gift"] is Hashtable){
				message.Gift		= MessagePresentGroupInfo.FromObject((Hashtable)rootObject["gift"]);
			}
		
			// Elements that are not doubles are skipped, so [3, "x", 5] yields [3, 5] and the list
			// can be shorter than the source array.
			if(rootObject.ContainsKey("featured_monster_ids")){
				ArrayList array = rootObject["featured_monster_ids"] as ArrayList;
				if(array != null){
					foreach(object obj in array) {
						if(obj is double){
							message.FeaturedMonsterIds.Add((int)(double)obj);
						}
					}
				}
			}
		
			if(rootObject.ContainsKey("end_at") && rootObject["end_at"] is double){
				message.EndAt		= (long)(double)rootObject["end_at"];
			}
		
			if(rootObject.ContainsKey("message") && rootObject["message"] is string){
				message.Message		= (string)rootObject["message"];
			}
		
			if(rootObject.ContainsKey("show_see_all") && rootObject["show_see_all"] is double){
				// The value is truncated before the comparison, so 1 and 1.5 give true while 0, 2
				// and 0.9 give false.
				message.ShowSeeAll		= (int)(double)rootObject["show_see_all"] == 1;
			}
		
			return message;
		}
		
		/// <summary>
		/// Numbers are written as their int or long values rather than as doubles, and the flag is
		/// written as a bool.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("gacha_id", GachaId);
			rootObject.Add("gacha_type", GachaType);
			rootObject.Add("resource_type", ResourceType);
			rootObject.Add("single_price", SinglePrice.ToObject());
			rootObject.Add("multiple_price", MultiplePrice.ToObject());
			rootObject.Add("gift", Gift.ToObject());
			// The ids are copied into a new ArrayList, so later edits to FeaturedMonsterIds do not
			// change the returned table.
			rootObject.Add("featured_monster_ids", new ArrayList(FeaturedMonsterIds));
			rootObject.Add("end_at", EndAt);
			rootObject.Add("message", Message);
			rootObject.Add("show_see_all", ShowSeeAll);
		
			return rootObject;
		}
	}
}
