/*
 * Maps the get_monsters response, a result value and a list of MessageMonsterInfo, between a
 * Hashtable and typed form. Each array entry that is a Hashtable is parsed by
 * MessageMonsterInfo.FromObject. ToObject emits each item's own ToObject output in the same order.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetMonstersResponse : BaseMessage {
		public MessageGetMonstersResponse() {
			_Result = 0;
			_Monsters = new List<MessageMonsterInfo> ();
		}

		/// <summary>
		/// Stores the given list by reference. A null list makes ToObject throw when it enumerates
		/// Monsters.
		/// </summary>
		public MessageGetMonstersResponse(int result, List<MessageMonsterInfo> monsters) {
			_Result = result;
			_Monsters = monsters;
		}

		public override string MessageName {
			get {
				return "get_monsters";
			}
		}

		int _Result;
		public override int Result {
			get {
				return _Result;
			}
			set {
				_Result = value;
			}
		}

		List<MessageMonsterInfo> _Monsters;
		public List<MessageMonsterInfo> Monsters {
			get {
				return _Monsters;
			}
			set {
				_Monsters = value;
			}
		}

		public static MessageGetMonstersResponse FromObject(Hashtable rootObject) {
			MessageGetMonstersResponse result = new MessageGetMonstersResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("monsters")) {
				// If monsters is not an ArrayList, the key is ignored. Entries inside it that are
				// not tables are dropped.
				ArrayList array = rootObject["monsters"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.Monsters.Add(MessageMonsterInfo.FromObject(item));
						}
					}
				}
			}
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			ArrayList array = new ArrayList();
			foreach(MessageMonsterInfo item in Monsters) {
				array.Add(item.ToObject());
			}
			result.Add("monsters", array);
			return result;
		}
	}
}
