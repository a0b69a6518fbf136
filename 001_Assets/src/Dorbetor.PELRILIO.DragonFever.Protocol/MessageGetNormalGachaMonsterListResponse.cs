/*
 * Maps the get_normal_gacha_monster_list response, a result value plus a flat list of integers,
 * between a Hashtable and typed form. MonsterInfos holds plain ints, not nested tables, so each
 * entry is read and written as a bare number.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNormalGachaMonsterListResponse : BaseMessage {
		public MessageGetNormalGachaMonsterListResponse() {
			_Result = 0;
			_MonsterInfos = new List<int> ();
		}

		/// <summary>
		/// Keeps the caller's list by reference rather than copying it.
		/// </summary>
		public MessageGetNormalGachaMonsterListResponse(int result, List<int> monsterInfos) {
			_Result = result;
			_MonsterInfos = monsterInfos;
		}

		public override string MessageName {
			get {
				return "get_normal_gacha_monster_list";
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

		List<int> _MonsterInfos;
		public List<int> MonsterInfos {
			get {
				return _MonsterInfos;
			}
			set {
				_MonsterInfos = value;
			}
		}

		public static MessageGetNormalGachaMonsterListResponse FromObject(Hashtable rootObject) {
			MessageGetNormalGachaMonsterListResponse result = new MessageGetNormalGachaMonsterListResponse();
			if(rootObject.ContainsKey("result")) {
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("monster_infos")) {
				// Entries not boxed as double are skipped and the rest are truncated, so 1.0,
				// null, 2.9 becomes 1 and 2.
				ArrayList array = rootObject["monster_infos"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						if(v is double) {
							result.MonsterInfos.Add((int)(double)v);
						}
					}
				}
			}
			return result;
		}

		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			// Copies the ints into a new ArrayList. A null MonsterInfos throws here.
			result.Add("monster_infos", new ArrayList(MonsterInfos));
			return result;
		}
	}
}
