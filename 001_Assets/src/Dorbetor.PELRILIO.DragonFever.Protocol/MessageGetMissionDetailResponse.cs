/*
 * Maps a get_mission_detail response between a loose Hashtable form and a typed object. FromObject
 * starts from the default constructor's values. It overwrites a field only when its snake_case key
 * is present with the expected type: numbers must be boxed as double and are truncated to int, and
 * text must be a string. The three nested arrays are rebuilt entry by entry through the FromObject
 * of MessageRoundInfo, MessageChanceBoxInfo and MessageGimmickInfo. ToObject walks the same keys
 * back out, turning each list into an ArrayList of those types' ToObject results.
 */
using System.Collections;
using System.Collections.Generic;
using Ionic.Zlib;

namespace Dorbetor.PELRILIO.DragonFever.Protocol {
	public class MessageGetMissionDetailResponse : BaseMessage {
		/// <summary>
		/// Zero numbers, empty strings and new empty lists give FromObject a complete baseline. Its
		/// list branches call Add on these lists, so the lists must exist before any parsing.
		/// </summary>
		public MessageGetMissionDetailResponse() {
			_Result = 0;
			_Certify = string.Empty;
			_BgmId = 0;
			_BgmBossId = 0;
			_BackgroundImage = string.Empty;
			_StageModelId = 0;
			_DispositionCoin = 0;
			_DispositionSkillBox = 0;
			_Speed = 0;
			_EdgeAngle = 0;
			_PusherMaterial = 0;
			_Rounds = new List<MessageRoundInfo> ();
			_ChanceBox = new List<MessageChanceBoxInfo> ();
			_Gimmicks = new List<MessageGimmickInfo> ();
		}

		/// <summary>
		/// Takes every field by position and stores the three lists by reference, so later changes
		/// to the caller's lists show up in this message. Passing null for a list makes ToObject
		/// throw when it enumerates that list.
		/// </summary>
		public MessageGetMissionDetailResponse(int result, string certify, int bgmId, int bgmBossId, string backgroundImage, int stageModelId, int dispositionCoin, int dispositionSkillBox, int speed, int edgeAngle, int pusherMaterial, List<MessageRoundInfo> rounds, List<MessageChanceBoxInfo> chanceBox, List<MessageGimmickInfo> gimmicks) {
			_Result = result;
			_Certify = certify;
			_BgmId = bgmId;
			_BgmBossId = bgmBossId;
			_BackgroundImage = backgroundImage;
			_StageModelId = stageModelId;
			_DispositionCoin = dispositionCoin;
			_DispositionSkillBox = dispositionSkillBox;
			_Speed = speed;
			_EdgeAngle = edgeAngle;
			_PusherMaterial = pusherMaterial;
			_Rounds = rounds;
			_ChanceBox = chanceBox;
			_Gimmicks = gimmicks;
		}

		/// <summary>
		/// Constant name, returned the same for every instance whatever the field values.
		/// </summary>
		public override string MessageName {
			get {
				return "get_mission_detail";
			}
		}

		/// <summary>
		/// Overrides BaseMessage.Result, so code holding only the base type can read the result
		/// value this response carried.
		/// </summary>
		int _Result;
		public override int Result {
			get {
				return _Result;
			}
			set {
				_Result = value;
			}
		}

		string _Certify;
		public string Certify {
			get {
				return _Certify;
			}
			set {
				_Certify = value;
			}
		}

		int _BgmId;
		public int BgmId {
			get {
				return _BgmId;
			}
			set {
				_BgmId = value;
			}
		}

		int _BgmBossId;
		public int BgmBossId {
			get {
				return _BgmBossId;
			}
			set {
				_BgmBossId = value;
			}
		}

		string _BackgroundImage;
		public string BackgroundImage {
			get {
				return _BackgroundImage;
			}
			set {
				_BackgroundImage = value;
			}
		}

		int _StageModelId;
		public int StageModelId {
			get {
				return _StageModelId;
			}
			set {
				_StageModelId = value;
			}
		}

		int _DispositionCoin;
		public int DispositionCoin {
			get {
				return _DispositionCoin;
			}
			set {
				_DispositionCoin = value;
			}
		}

		int _DispositionSkillBox;
		public int DispositionSkillBox {
			get {
				return _DispositionSkillBox;
			}
			set {
				_DispositionSkillBox = value;
			}
		}

		int _Speed;
		public int Speed {
			get {
				return _Speed;
			}
			set {
				_Speed = value;
			}
		}

		int _EdgeAngle;
		public int EdgeAngle {
			get {
				return _EdgeAngle;
			}
			set {
				_EdgeAngle = value;
			}
		}

		int _PusherMaterial;
		public int PusherMaterial {
			get {
				return _PusherMaterial;
			}
			set {
				_PusherMaterial = value;
			}
		}

		List<MessageRoundInfo> _Rounds;
		public List<MessageRoundInfo> Rounds {
			get {
				return _Rounds;
			}
			set {
				_Rounds = value;
			}
		}

		List<MessageChanceBoxInfo> _ChanceBox;
		public List<MessageChanceBoxInfo> ChanceBox {
			get {
				return _ChanceBox;
			}
			set {
				_ChanceBox = value;
			}
		}

		List<MessageGimmickInfo> _Gimmicks;
		public List<MessageGimmickInfo> Gimmicks {
			get {
				return _Gimmicks;
			}
			set {
				_Gimmicks = value;
			}
		}

		/// <summary>
		/// Requires a non-null table, since the first ContainsKey call dereferences it. Missing
		/// keys and values of the wrong type are skipped silently, so a table whose speed entry is
		/// the string "3" leaves Speed at 0 rather than failing.
		/// </summary>
		public static MessageGetMissionDetailResponse FromObject(Hashtable rootObject) {
			MessageGetMissionDetailResponse result = new MessageGetMissionDetailResponse();
			if(rootObject.ContainsKey("result")) {
				// Only a boxed double is accepted, and the cast truncates toward zero, so 12.9
				// becomes 12 and -1.5 becomes -1. A boxed int fails the is-check and Result stays
				// 0.
				if(rootObject["result"] is double) {
					result.Result = (int)(double)rootObject["result"];
				}
			}
			if(rootObject.ContainsKey("certify")) {
				if(rootObject["certify"] is string) {
					result.Certify = (string)rootObject["certify"];
				}
			}
			if(rootObject.ContainsKey("bgm_id")) {
				if(rootObject["bgm_id"] is double) {
					result.BgmId = (int)(double)rootObject["bgm_id"];
				}
			}
			if(rootObject.ContainsKey("bgm_boss_id")) {
				if(rootObject["bgm_boss_id"] is double) {
					result.BgmBossId = (int)(double)rootObject["bgm_boss_id"];
				}
			}
			if(rootObject.ContainsKey("background_image")) {
				if(rootObject["background_image"] is string) {
					result.BackgroundImage = (string)rootObject["background_image"];
				}
			}
			if(rootObject.ContainsKey("stage_model_id")) {
				if(rootObject["stage_model_id"] is double) {
					result.StageModelId = (int)(double)rootObject["stage_model_id"];
				}
			}
			if(rootObject.ContainsKey("disposition_coin")) {
				if(rootObject["disposition_coin"] is double) {
					result.DispositionCoin = (int)(double)rootObject["disposition_coin"];
				}
			}
			if(rootObject.ContainsKey("disposition_skill_box")) {
				if(rootObject["disposition_skill_box"] is double) {
					result.DispositionSkillBox = (int)(double)rootObject["disposition_skill_box"];
				}
			}
			if(rootObject.ContainsKey("speed")) {
				if(rootObject["speed"] is double) {
					result.Speed = (int)(double)rootObject["speed"];
				}
			}
			if(rootObject.ContainsKey("edge_angle")) {
				if(rootObject["edge_angle"] is double) {
					result.EdgeAngle = (int)(double)rootObject["edge_angle"];
				}
			}
			if(rootObject.ContainsKey("pusher_material")) {
				if(rootObject["pusher_material"] is double) {
					result.PusherMaterial = (int)(double)rootObject["pusher_material"];
				}
			}
			if(rootObject.ContainsKey("rounds")) {
				// A value that is not an ArrayList yields null from the as-cast, and the whole key
				// is ignored. Inside the array, entries that are not Hashtables are dropped, so a
				// table, a 5 and a table give two rounds in their original order.
				ArrayList array = rootObject["rounds"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.Rounds.Add(MessageRoundInfo.FromObject(item));
						}
					}
				}
			}
			// Same filtering as rounds, with each table handed to MessageChanceBoxInfo.FromObject.
			if(rootObject.ContainsKey("chance_box")) {
				ArrayList array = rootObject["chance_box"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.ChanceBox.Add(MessageChanceBoxInfo.FromObject(item));
						}
					}
				}
			}
			if(rootObject.ContainsKey("gimmicks")) {
				ArrayList array = rootObject["gimmicks"] as ArrayList;
				if(array != null) {
					foreach(object v in array) {
						Hashtable item = v as Hashtable;
						if(item != null) {
							result.Gimmicks.Add(MessageGimmickInfo.FromObject(item));
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes every key, including empty strings and empty lists, so the output always has all
		/// fourteen entries. Numbers are stored as boxed int, not double.
		/// </summary>
		public override Hashtable ToObject() {
			Hashtable result = new Hashtable();
			result.Add("result", Result);
			result.Add("certify", Certify);
			result.Add("bgm_id", BgmId);
			result.Add("bgm_boss_id", BgmBossId);
			result.Add("background_image", BackgroundImage);
			result.Add("stage_model_id", StageModelId);
			result.Add("disposition_coin", DispositionCoin);
			result.Add("disposition_skill_box", DispositionSkillBox);
			result.Add("speed", Speed);
			result.Add("edge_angle", EdgeAngle);
			result.Add("pusher_material", PusherMaterial);
			// Each nested item is converted by its own ToObject, keeping list order. A null Rounds
			// list throws here.
			ArrayList array = new ArrayList();
			foreach(MessageRoundInfo item in Rounds) {
				array.Add(item.ToObject());
			}
			result.Add("rounds", array);
			// Distinct local names keep the three ArrayLists apart within one method scope.
			ArrayList array_ = new ArrayList();
			foreach(MessageChanceBoxInfo item_ in ChanceBox) {
				array_.Add(item_.ToObject());
			}
			result.Add("chance_box", array_);
			ArrayList array_2 = new ArrayList();
			foreach(MessageGimmickInfo item_2 in Gimmicks) {
				array_2.Add(item_2.ToObject());
			}
			result.Add("gimmicks", array_2);
			return result;
		}
	}
}
