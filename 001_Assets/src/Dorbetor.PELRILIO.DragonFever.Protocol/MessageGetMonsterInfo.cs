/*
 * Carries three integers, monster id, priority number and level, under the get_monster_info name.
 * It converts them to and from a Hashtable keyed monster_id, priority_no and level.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetMonsterInfo : BaseMessage {
		public MessageGetMonsterInfo() {
			_MonsterId = 0;
			_PriorityNo = 0;
			_Level = 0;
		}

		public MessageGetMonsterInfo(int monsterId, int priorityNo, int level) {
			_MonsterId = monsterId;
			_PriorityNo = priorityNo;
			_Level = level;
		}

		public override string MessageName {
			get {
				return "get_monster_info";
			}
		}

		int _MonsterId;
		public int MonsterId {
			get {
				return _MonsterId;
			}
			set {
				_MonsterId = value;
			}
		}

		int _PriorityNo;
		public int PriorityNo {
			get {
				return _PriorityNo;
			}
			set {
				_PriorityNo = value;
			}
		}

		int _Level;
		public int Level {
			get {
				return _Level;
			}
			set {
				_Level = value;
			}
		}

		/// <summary>
		/// Each key is read only when it is present and boxed as double, then truncated to int. A
		/// table holding only level 4.8 sets Level to 4 and leaves the other two fields at 0. The
		/// table must not be null.
		/// </summary>
		public static MessageGetMonsterInfo FromObject(Hashtable rootObject) {
			MessageGetMonsterInfo result = new MessageGetMonsterInfo();
			if(rootObject.ContainsKey("monster_id")) {
				if(rootObject["monster_id"] is double) {
					result.MonsterId = (int)(double)rootObject["monster_id"];
				}
			}
			if(rootObject.ContainsKey("priority_no")) {
				if(rootObject["priority_no"] is double) {
					result.PriorityNo = (int)(double)rootObject["priority_no"];
				}
			}
			if(rootObject.ContainsKey("level")) {
				if(rootObject["level"] is double) {
					result.Level = (int)(double)rootObject["level"];
				}
			}
			return result;
		}

		/// <summary>
		/// Always writes all three keys, with the values as boxed int.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("monster_id", MonsterId);
			result.Add("priority_no", PriorityNo);
			result.Add("level", Level);
			return result;
		}
	}
}
