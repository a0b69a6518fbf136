/*
 * Request that carries only a gacha id. It is converted to and from a Hashtable under the key
 * gacha_id.
 */
using System.Collections;
using UnityEngine;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageSupplyBoxGachaMonsterRequest : BaseMessage
	{
		public MessageSupplyBoxGachaMonsterRequest(){
			GachaId		= 0;
		}
		
		public MessageSupplyBoxGachaMonsterRequest(
			int gachaId
		){
			GachaId		= gachaId;
		}
		
		public override string MessageName {
			get { return "supply_box_gacha_monster";}
		}
		
		public int GachaId { get; set;}

		
		/// <summary>
		/// If the key is absent or the value is not a double, GachaId stays 0.
		/// </summary>
		public static MessageSupplyBoxGachaMonsterRequest FromObject(Hashtable rootObject) {
			MessageSupplyBoxGachaMonsterRequest message = new MessageSupplyBoxGachaMonsterRequest();
		
			if(rootObject.ContainsKey("gacha_id") && rootObject["gacha_id"] is double){
				message.GachaId		= (int)(double)rootObject["gacha_id"];
			}
		
			return message;
		}
		
		public override Hashtable ToObject() {
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("gacha_id", GachaId);
		
			return rootObject;
		}
	}
}
