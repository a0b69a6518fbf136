/*
 * Carries the single gacha id for the get_normal_gacha_monster_list message and converts it to and
 * from a Hashtable.
 */
using System.Collections;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetNormalGachaMonsterListRequest : BaseMessage {
		public MessageGetNormalGachaMonsterListRequest() {
			_GachaId = 0;
		}

		public MessageGetNormalGachaMonsterListRequest(int gachaId) {
			_GachaId = gachaId;
		}

		public override string MessageName {
			get {
				return "get_normal_gacha_monster_list";
			}
		}

		int _GachaId;
		public int GachaId {
			get {
				return _GachaId;
			}
			set {
				_GachaId = value;
			}
		}

		public static MessageGetNormalGachaMonsterListRequest FromObject(Hashtable rootObject) {
			MessageGetNormalGachaMonsterListRequest result = new MessageGetNormalGachaMonsterListRequest();
			if(rootObject.ContainsKey("gacha_id")) {
				// Only a boxed double is accepted, and it is truncated to int. A missing or
				// differently typed value leaves GachaId at 0.
				if(rootObject["gacha_id"] is double) {
					result.GachaId = (int)(double)rootObject["gacha_id"];
				}
			}
			return result;
		}

		/// <summary>
		/// Writes gacha_id as a boxed int, never as a double.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("gacha_id", GachaId);
			return result;
		}
	}
}
