/*
 * Holds the get_monster_collections response: a result value plus two lists of integer ids,
 * converted to and from a Hashtable. FromObject keeps only array entries boxed as double,
 * truncating each to int, and ToObject copies each list into a new ArrayList.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetMonsterCollectionsResponse : BaseMessage {
		public MessageGetMonsterCollectionsResponse() {
			_Result = 0;
			_Monsters = new List<int> ();
			_HiddenMonsters = new List<int> ();
		}

		/// <summary>
		/// Both lists are stored by reference. ToObject throws if either is null, because new
		/// ArrayList rejects a null collection.
		/// </summary>
		public MessageGetMonsterCollectionsResponse(int result, List<int> monsters, List<int> hiddenMonsters) {
			_Result = result;
			_Monsters = monsters;
			_HiddenMonsters = hiddenMonsters;
		}

		public override string MessageName {
			get {
				return "get_monster_collections";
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

		List<int> _Monsters;
		public List<int> Monsters {
			get {
				return _Monsters;
			}
			set {
				_Monsters = value;
			}
		}

		List<int> _HiddenMonsters;
		public List<int> HiddenMonsters {
			get {
				return _HiddenMonsters;
			}
			set {
				_HiddenMonsters = value;
			}
		}

		/// <summary>
		/// Needs a non-null table. Absent keys leave the empty lists from the default constructor.
		/// </summary>
		public static MessageGetMonsterCollectionsResponse FromObject(Hashtable rootObject) {
			MessageGetMonsterCollectionsResponse result = new MessageGetMonsterCollectionsResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("monsters")) {
				// Entries that are not doubles are skipped without error, so 3.0, "4", 5.7 yields
				// 3 and 5.
				ArrayList array = rootObject["monsters"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						if(v is double) {
							result.Monsters.Add((int)(double)v);
						}
					}
				}
			}
			if(rootObject.ContainsKey("hidden_monsters")) {
				ArrayList array = rootObject["hidden_monsters"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						if(v is double) {
							result.HiddenMonsters.Add((int)(double)v);
						}
					}
				}
			}
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			// A fresh ArrayList copies the ints, so later edits to Monsters do not change the
			// returned table.
			result.Add("monsters", new ArrayList(Monsters));
			result.Add("hidden_monsters", new ArrayList(HiddenMonsters));
			return result;
		}
	}
}
