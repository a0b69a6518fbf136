/*
 * Converts a mission record of nineteen fields between typed properties and a Hashtable; the
 * fields mix ints, two strings and two lists of nested messages. FromObject starts from the
 * parameterless constructor, so every field begins as zero, an empty string or an empty list. It
 * then overwrites each field whose key holds the expected type, passing nested Hashtables to
 * MessageGetMonsterInfo.FromObject and MessageSpecialEffectInfo.FromObject. ToObject writes every
 * field back under the same key and calls ToObject on each nested entry, so adding a field means
 * changing both constructors, FromObject and ToObject.
 */
using System.Collections;
using System.Collections.Generic;

namespace Dorbetor.PELRILIO.DragonFever.Protocol
{
	public class MessageMissionInfo : BaseMessage
	{
		/// <summary>
		/// Name and BackgroundImage start as string.Empty rather than null. A mission built here or
		/// by FromObject therefore never carries a null string into ToObject.
		/// </summary>
		public MessageMissionInfo()
		{
			this.MissionId = 0;
			this.Priority = 0;
			this.Name = string.Empty;
			this.GetMonsterMax = 0;
			this.GetMonsters = new List<MessageGetMonsterInfo>();
			this.NormalGem = 0;
			this.RareGem = 0;
			this.BonusMonsterId = 0;
			this.BonusMonsterLevel = 0;
			this.Round = 0;
			this.Stamina = 0;
			this.EventStamina = 0;
			this.IsCleared = 0;
			this.ClearBonusCoin = 0;
			this.ClearTime = 0;
			this.SpecialEffects = new List<MessageSpecialEffectInfo>();
			this.Exp = 0;
			this.BackgroundImage = string.Empty;
			this.BossMonsterId = 0;
		}

		/// <summary>
		/// All nineteen arguments are stored as given. Null lists or strings are kept, and a null
		/// list makes ToObject throw when it iterates.
		/// </summary>
		public MessageMissionInfo(int missionId, int priority, string name, int getMonsterMax, List<MessageGetMonsterInfo> getMonsters, int normalGem, int rareGem, int bonusMonsterId, int bonusMonsterLevel, int round, int stamina, int eventStamina, int isCleared, int clearBonusCoin, int clearTime, List<MessageSpecialEffectInfo> specialEffects, int exp, string backgroundImage, int bossMonsterId)
		{
			this.MissionId = missionId;
			this.Priority = priority;
			this.Name = name;
			this.GetMonsterMax = getMonsterMax;
			this.GetMonsters = getMonsters;
			this.NormalGem = normalGem;
			this.RareGem = rareGem;
			this.BonusMonsterId = bonusMonsterId;
			this.BonusMonsterLevel = bonusMonsterLevel;
			this.Round = round;
			this.Stamina = stamina;
			this.EventStamina = eventStamina;
			this.IsCleared = isCleared;
			this.ClearBonusCoin = clearBonusCoin;
			this.ClearTime = clearTime;
			this.SpecialEffects = specialEffects;
			this.Exp = exp;
			this.BackgroundImage = backgroundImage;
			this.BossMonsterId = bossMonsterId;
		}

		public override string MessageName
		{
			get { return "mission_info"; }
		}

		public int MissionId { get; set; }

		public int Priority { get; set; }

		public string Name { get; set; }

		public int GetMonsterMax { get; set; }

		public List<MessageGetMonsterInfo> GetMonsters { get; set; }

		public int NormalGem { get; set; }

		public int RareGem { get; set; }

		public int BonusMonsterId { get; set; }

		public int BonusMonsterLevel { get; set; }

		public int Round { get; set; }

		public int Stamina { get; set; }

		public int EventStamina { get; set; }

		public int IsCleared { get; set; }

		public int ClearBonusCoin { get; set; }

		public int ClearTime { get; set; }

		public List<MessageSpecialEffectInfo> SpecialEffects { get; set; }

		public int Exp { get; set; }

		public string BackgroundImage { get; set; }

		public int BossMonsterId { get; set; }

		/// <summary>
		/// Requires a non-null rootObject. Each scalar is copied only when its value has the
		/// expected type; e.g. {"stamina": 5.0, "name": 7.0} sets Stamina to 5 and leaves Name as
		/// string.Empty.
		/// </summary>
		public static MessageMissionInfo FromObject(Hashtable rootObject)
		{
			MessageMissionInfo ret = new MessageMissionInfo();
			if (rootObject.ContainsKey("mission_id") && rootObject["mission_id"] is double) {
				ret.MissionId = (int)((double)rootObject["mission_id"]);
			}
			if (rootObject.ContainsKey("priority") && rootObject["priority"] is double) {
				ret.Priority = (int)((double)rootObject["priority"]);
			}
			// A null or a number under "name" fails the string test and keeps the empty default.
			if (rootObject.ContainsKey("name") && rootObject["name"] is string) {
				ret.Name = (string)rootObject["name"];
			}
			if (rootObject.ContainsKey("get_monster_max") && rootObject["get_monster_max"] is double) {
				ret.GetMonsterMax = (int)((double)rootObject["get_monster_max"]);
			}
			if (rootObject.ContainsKey("get_monsters")) {
				ArrayList getMonstersArray = rootObject["get_monsters"] as ArrayList;
				if (getMonstersArray != null) {
					// Non-Hashtable items are skipped silently, so GetMonsters can be shorter than
					// the incoming array.
					foreach (object obj in getMonstersArray) {
						Hashtable _getMonsters = obj as Hashtable;
						if (_getMonsters != null) {
							ret.GetMonsters.Add(MessageGetMonsterInfo.FromObject(_getMonsters));
						}
					}
				}
			}
			if (rootObject.ContainsKey("normal_gem") && rootObject["normal_gem"] is double) {
				ret.NormalGem = (int)((double)rootObject["normal_gem"]);
			}
			if (rootObject.ContainsKey("rare_gem") && rootObject["rare_gem"] is double) {
				ret.RareGem = (int)((double)rootObject["rare_gem"]);
			}
			if (rootObject.ContainsKey("bonus_monster_id") && rootObject["bonus_monster_id"] is double) {
				ret.BonusMonsterId = (int)((double)rootObject["bonus_monster_id"]);
			}
			if (rootObject.ContainsKey("bonus_monster_level") && rootObject["bonus_monster_level"] is double) {
				ret.BonusMonsterLevel = (int)((double)rootObject["bonus_monster_level"]);
			}
			if (rootObject.ContainsKey("round") && rootObject["round"] is double) {
				ret.Round = (int)((double)rootObject["round"]);
			}
			if (rootObject.ContainsKey("stamina") && rootObject["stamina"] is double) {
				ret.Stamina = (int)((double)rootObject["stamina"]);
			}
			if (rootObject.ContainsKey("event_stamina") && rootObject["event_stamina"] is double) {
				ret.EventStamina = (int)((double)rootObject["event_stamina"]);
			}
			// is_cleared is kept as an int, not a bool: whatever number arrives is truncated and
			// stored, e.g. 1.0 becomes 1.
			if (rootObject.ContainsKey("is_cleared") && rootObject["is_cleared"] is double) {
				ret.IsCleared = (int)((double)rootObject["is_cleared"]);
			}
			if (rootObject.ContainsKey("clear_bonus_coin") && rootObject["clear_bonus_coin"] is double) {
				ret.ClearBonusCoin = (int)((double)rootObject["clear_bonus_coin"]);
			}
			if (rootObject.ContainsKey("clear_time") && rootObject["clear_time"] is double) {
				ret.ClearTime = (int)((double)rootObject["clear_time"]);
			}
			if (rootObject.ContainsKey("special_effects")) {
				ArrayList specialEffectsArray = rootObject["special_effects"] as ArrayList;
				if (specialEffectsArray != null) {
					// The special effect entries follow the same skipping rule as get_monsters.
					foreach (object obj in specialEffectsArray) {
						Hashtable _specialEffects = obj as Hashtable;
						if (_specialEffects != null) {
							ret.SpecialEffects.Add(MessageSpecialEffectInfo.FromObject(_specialEffects));
						}
					}
				}
			}
			if (rootObject.ContainsKey("exp") && rootObject["exp"] is double) {
				ret.Exp = (int)((double)rootObject["exp"]);
			}
			// background_image follows the same rule as name: only a string replaces the empty
			// default.
			if (rootObject.ContainsKey("background_image") && rootObject["background_image"] is string) {
				ret.BackgroundImage = (string)rootObject["background_image"];
			}
			if (rootObject.ContainsKey("boss_monster_id") && rootObject["boss_monster_id"] is double) {
				ret.BossMonsterId = (int)((double)rootObject["boss_monster_id"]);
			}
			return ret;
		}

		/// <summary>
		/// Builds a fresh Hashtable on each call, and each key is added once, which Hashtable.Add
		/// requires. Numbers go in as boxed ints, not doubles, so this output fed directly into
		/// FromObject keeps the numeric fields at their defaults.
		/// </summary>
		public override Hashtable ToObject()
		{
			Hashtable ret = new Hashtable();
			ret.Add("mission_id", this.MissionId);
			ret.Add("priority", this.Priority);
			ret.Add("name", this.Name);
			ret.Add("get_monster_max", this.GetMonsterMax);
			// Nested entries are converted one by one, so this list holds Hashtables, the shape
			// FromObject reads back under "get_monsters".
			ArrayList GetMonstersary = new ArrayList();
			foreach (MessageGetMonsterInfo val in this.GetMonsters) {
				GetMonstersary.Add(val.ToObject());
			}
			ret.Add("get_monsters", GetMonstersary);
			ret.Add("normal_gem", this.NormalGem);
			ret.Add("rare_gem", this.RareGem);
			ret.Add("bonus_monster_id", this.BonusMonsterId);
			ret.Add("bonus_monster_level", this.BonusMonsterLevel);
			ret.Add("round", this.Round);
			ret.Add("stamina", this.Stamina);
			ret.Add("event_stamina", this.EventStamina);
			ret.Add("is_cleared", this.IsCleared);
			ret.Add("clear_bonus_coin", this.ClearBonusCoin);
			ret.Add("clear_time", this.ClearTime);
			// Iterating SpecialEffects throws NullReferenceException if it was set to null through
			// the full constructor or the setter.
			ArrayList SpecialEffectsary = new ArrayList();
			foreach (MessageSpecialEffectInfo val in this.SpecialEffects) {
				SpecialEffectsary.Add(val.ToObject());
			}
			ret.Add("special_effects", SpecialEffectsary);
			ret.Add("exp", this.Exp);
			// Name and BackgroundImage are written even when empty, so both keys are present in
			// every output table.
			ret.Add("background_image", this.BackgroundImage);
			ret.Add("boss_monster_id", this.BossMonsterId);
			return ret;
		}
	}
}
