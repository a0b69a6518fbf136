/*
 * Response paired with the supply box gacha request, which returns the same MessageName. It holds
 * a result code, a list of gacha monster entries and a separate list of counts. FromObject fills
 * both lists from arrays, and ToObject turns them back into ArrayLists.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageSupplyBoxGachaMonsterResponse : BaseMessage
	{
		public MessageSupplyBoxGachaMonsterResponse(){
			Result		= 0;
			GachaMonsters	= new List<MessageGachaMonsterInfo>();
			MonsterCounts	= new List<int>();
		}
		
		public MessageSupplyBoxGachaMonsterResponse(
			int result, 
			List<MessageGachaMonsterInfo> gachaMonsters, 
			List<int> monsterCounts
		){
			Result		= result;
			GachaMonsters		= gachaMonsters;
			MonsterCounts		= monsterCounts;
		}
		
		public override string MessageName {
			get { return "supply_box_gacha_monster";}
		}
		
		/// <summary>
		/// Result overrides a BaseMessage member, so shared code can read the code without knowing
		/// this type.
		/// </summary>
		public override int Result { get; set;}
		public List<MessageGachaMonsterInfo> GachaMonsters { get; set;}
		public List<int> MonsterCounts { get; set;}

		
		public static MessageSupplyBoxGachaMonsterResponse FromObject(Hashtable rootObject) {
			MessageSupplyBoxGachaMonsterResponse message = new MessageSupplyBoxGachaMonsterResponse();
		
			if(rootObject.ContainsKey("result") && rootObject["result"] is double){
				message.Result		= (int)(double)rootObject["result"];
			}
		
			// Entries that are not Hashtables are dropped.
			if(rootObject.ContainsKey("gacha_monsters")){
				ArrayList array = rootObject["gacha_monsters"] as ArrayList;
				if(array != null){
					foreach(object obj in array) {
						Hashtable dic = obj as Hashtable;
						if(dic != null){
							message.GachaMonsters.Add( MessageGachaMonsterInfo.FromObject( dic ));
						}
					}
				}
			}
		
			// This array is filtered on its own, so a dropped element in either array shifts the
			// indices and the two lists may no longer line up.
			if(rootObject.ContainsKey("monster_counts")){
				ArrayList array = rootObject["monster_counts"] as ArrayList;
				if(array != null){
					foreach(object obj in array) {
						if(obj is double){
							message.MonsterCounts.Add((int)(double)obj);
						}
					}
				}
			}
		
			return message;
		}
		
		public override Hashtable ToObject() {
			Hashtable rootObject = new Hashtable();
			
			rootObject.Add("result", Result);
			
			{
				// Each monster entry is turned into its own Hashtable, so GachaMonsters and every
				// entry in it must be non-null here.
				ArrayList list = new ArrayList();
				foreach (MessageGachaMonsterInfo obj in GachaMonsters) {
					list.Add( obj.ToObject() );
				}
				rootObject.Add("gacha_monsters", list);
			}
			rootObject.Add("monster_counts", new ArrayList(MonsterCounts));
		
			return rootObject;
		}
	}
}
