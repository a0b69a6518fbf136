/*
 * Tracks the leader skills activated during a mission and turns them into combat modifiers and
 * one-off team effects. Callers queue LeaderSkillInfo objects with StartLeaderSkill.
 * UpdateSequece, called repeatedly, plays one cut-in per call while no cut-in is animating, moves
 * that skill into CurrentSkills and re-applies max HP, skill stock and skill count bonuses to the
 * team. Query methods such as AttackRatio or CureBoostRatio scan CurrentSkills, filter with the
 * effect predicates and species lookup in LeaderSkillUtil, and skip disabled entries. A per-skill
 * Enable flag marks one-shot effects as spent, and the manager-wide flag set by
 * SetEnableLeaderSkills suppresses most queries at once.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Integer IDs compared against LeaderSkillInfo.SkillId. Each effect exists once per species
/// suffix, and LeaderSkillUtil.GetSkillSpecies maps every suffix group to one species code. IDs
/// inside a group are not contiguous: for example, the Dragon entries run 102 to 115, then 174 to
/// 177, then 197 to 200.
/// </summary>
public class LeaderSkillIds
{
	//リーダースキル
	public const int AutoRevive = 101;

	//リーダースキル数値操作用共通リーダースキルID ※リーダースキル画面見せられないので
	public const int ChanceLVMax = 217;
	/// <summary>
	/// Each entry with this ID adds one to GetAdditionalChanceBoxCount, so duplicates stack.
	/// </summary>
	public const int DoubleChance = 218;

	/// <summary>
	/// Dragon-suffixed IDs; GetSkillSpecies returns 5 for every ID in this block.
	/// </summary>
	public const int Attack_05_Dragon = 102;
	public const int Attack_10_Dragon = 103;
	public const int Attack_15_Dragon = 104;
	public const int ComboAttack_05_Dragon = 105;
	public const int ComboAttack_10_Dragon = 106;
	public const int CriticalAttack_05_Dragon = 107;
	public const int CriticalAttack_10_Dragon = 108;
	public const int SkillLevel_01_Dragon = 109;
	public const int AttributeRevise_70_Dragon = 110;
	public const int PinchCritical_5005_Dragon = 111;
	public const int PinchCritical_3010_Dragon = 112;
	public const int HPMax_100_Dragon = 113;
	public const int HPMax_200_Dragon = 114;
	public const int HPMax_300_Dragon = 115;
	public const int CureBoost_Dragon = 174;
	public const int SkillCountUp_Dragon = 175;
	public const int SkillStock_Dragon = 176;
	public const int BlockBadStatus_Dragon = 177;
	public const int CoinShower_Dragon = 197;
	public const int SkillBoxShare_Dragon = 198;
	public const int PreemptiveAttack_Dragon = 199;
	public const int DropSkillBox_Dragon = 200;

	/// <summary>
	/// Heaven-suffixed IDs; GetSkillSpecies returns 3 for this block.
	/// </summary>
	public const int Attack_05_Heaven = 116;
	public const int Attack_10_Heaven = 117;
	public const int Attack_15_Heaven = 118;
	public const int ComboAttack_05_Heaven = 119;
	public const int ComboAttack_10_Heaven = 120;
	public const int CriticalAttack_05_Heaven = 121;
	public const int CriticalAttack_10_Heaven = 122;
	public const int SkillLevel_01_Heaven = 123;
	public const int AttributeRevise_70_Heaven = 124;
	public const int PinchCritical_5005_Heaven = 125;
	public const int PinchCritical_3010_Heaven = 126;
	public const int HPMax_100_Heaven = 127;
	public const int HPMax_200_Heaven = 128;
	public const int HPMax_300_Heaven = 129;
	public const int CureBoost_Heaven = 178;
	public const int SkillCountUp_Heaven = 179;
	public const int SkillStock_Heaven = 180;
	public const int BlockBadStatus_Heaven = 181;
	public const int CoinShower_Heaven = 201;
	public const int SkillBoxShare_Heaven = 202;
	public const int PreemptiveAttack_Heaven = 203;
	public const int DropSkillBox_Heaven = 204;

	/// <summary>
	/// Hell-suffixed IDs; GetSkillSpecies returns 4 for this block.
	/// </summary>
	public const int Attack_05_Hell = 130;
	public const int Attack_10_Hell = 131;
	public const int Attack_15_Hell = 132;
	public const int ComboAttack_05_Hell = 133;
	public const int ComboAttack_10_Hell = 134;
	public const int CriticalAttack_05_Hell = 135;
	public const int CriticalAttack_10_Hell = 136;
	public const int SkillLevel_01_Hell = 137;
	/// <summary>
	/// Despite its suffix, this ID is listed with the Hell IDs in both GetSkillSpecies and
	/// IsAttributeRevise.
	/// </summary>
	public const int AttributeRevise_70_Daemon = 138;
	public const int PinchCritical_5005_Hell = 139;
	public const int PinchCritical_3010_Hell = 140;
	public const int HPMax_100_Hell = 141;
	public const int HPMax_200_Hell = 142;
	public const int HPMax_300_Hell = 143;
	public const int CureBoost_Hell = 182;
	public const int SkillCountUp_Hell = 183;
	public const int SkillStock_Hell = 184;
	public const int BlockBadStatus_Hell = 185;
	public const int CoinShower_Hell = 205;
	public const int SkillBoxShare_Hell = 206;
	public const int PreemptiveAttack_Hell = 207;
	public const int DropSkillBox_Hell = 208;

	/// <summary>
	/// DemiHuman-suffixed IDs; GetSkillSpecies returns 1 for this block.
	/// </summary>
	public const int Attack_05_DemiHuman = 144;
	public const int Attack_10_DemiHuman = 145;
	public const int Attack_15_DemiHuman = 146;
	public const int ComboAttack_05_DemiHuman = 147;
	public const int ComboAttack_10_DemiHuman = 148;
	public const int CriticalAttack_05_DemiHuman = 149;
	public const int CriticalAttack_10_DemiHuman = 150;
	public const int SkillLevel_01_DemiHuman = 151;
	public const int AttributeRevise_70_DemiHuman = 152;
	public const int PinchCritical_5005_DemiHuman = 153;
	public const int PinchCritical_3010_DemiHuman = 154;
	public const int HPMax_100_DemiHuman = 155;
	public const int HPMax_200_DemiHuman = 156;
	public const int HPMax_300_DemiHuman = 157;
	public const int CureBoost_DemiHuman = 186;
	public const int SkillCountUp_DemiHuman = 187;
	public const int SkillStock_DemiHuman = 188;
	public const int BlockBadStatus_DemiHuman = 189;
	public const int CoinShower_DemiHuman = 209;
	public const int SkillBoxShare_DemiHuman = 210;
	public const int PreemptiveAttack_DemiHuman = 211;
	public const int DropSkillBox_DemiHuman = 212;

	/// <summary>
	/// Beast-suffixed IDs; GetSkillSpecies returns 2 for this block.
	/// </summary>
	public const int Attack_05_Beast = 158;
	public const int Attack_10_Beast = 159;
	public const int Attack_15_Beast = 160;
	public const int ComboAttack_05_Beast = 161;
	public const int ComboAttack_10_Beast = 162;
	public const int CriticalAttack_05_Beast = 163;
	public const int CriticalAttack_10_Beast = 164;
	public const int SkillLevel_01_Beast = 165;
	public const int AttributeRevise_70_Beast = 166;
	public const int PinchCritical_5005_Beast = 167;
	public const int PinchCritical_3010_Beast = 168;
	public const int HPMax_100_Beast = 169;
	public const int HPMax_200_Beast = 170;
	public const int HPMax_300_Beast = 171;
	public const int CureBoost_Beast = 190;
	public const int SkillCountUp_Beast = 191;
	public const int SkillStock_Beast = 192;
	public const int BlockBadStatus_Beast = 193;
	public const int CoinShower_Beast = 213;
	public const int SkillBoxShare_Beast = 214;
	public const int PreemptiveAttack_Beast = 215;
	public const int DropSkillBox_Beast = 216;


	/// <summary>
	/// The IM_ IDs reuse the DemiHuman effects through the Is* predicates, and GetSkillSpecies
	/// gives them the DemiHuman code. No IM_ ID appears in IsSkillStock or
	/// IsPinchCriticalProbability, so those two effects have no IM_ form.
	/// </summary>
	public const int IM_SkillBoxShare_DemiHuman = 1001;
	public const int IM_HPMax_300_DemiHuman = 1002;
	public const int IM_DropSkillBox_DemiHuman = 1003;
	public const int IM_PreemptiveAttack_DemiHuman = 1004;
	public const int IM_SkillCountUp_DemiHuman = 1005;
	public const int IM_CureBoost_DemiHuman = 1006;
	public const int IM_ComboAttack_10_DemiHuman = 1007;
	public const int IM_BlockBadStatus_DemiHuman = 1008;
	public const int IM_CriticalAttack_10_DemiHuman = 1009;
	public const int IM_Attack_15_DemiHuman = 1010;
	public const int IM_SkillLevel_01_DemiHuman = 1011;
	public const int IM_AttributeRevise_70_DemiHuman = 1012;
	public const int IM_CoinShower_DemiHuman = 1013;
}

/// <summary>
/// Abstract view of one leader skill held by the manager. Subclasses decide where the ID, value and
/// display texts come from; the manager reads only these members plus the two mutable fields.
/// </summary>
public abstract class LeaderSkillInfo
{
	/// <summary>
	/// When false, every query in LeaderSkillManager skips this entry. One-shot effects such as
	/// skill count up, coin shower or preemptive attack set it false once they have been applied.
	/// </summary>
	public bool Enable = true;
	/// <summary>
	/// Only read for the auto-revive entry: UseAutoRevive sets it to 1.0 and UpdateSequece
	/// subtracts frame time until it drops below zero.
	/// </summary>
	public float Timer = 0;
	protected LeaderSkillInfo()
	{

	}
	/// <summary>
	/// May be null. UpdateSequece checks it before reading master data, and SkillBoxShareSpecies
	/// compares it by reference.
	/// </summary>
	abstract public MonsterInfo Leader
	{
		get;
	}
	abstract public int SkillId
	{
		get;
	}
	/// <summary>
	/// Interpreted per effect: ratio effects add SkillValue * 0.01 to 1.0, while skill level, max
	/// HP, pinch critical and auto-revive use it as a flat amount.
	/// </summary>
	abstract public int SkillValue
	{
		get;
	}
	abstract public string ViewName
	{
		get;
	}
	abstract public string Detail
	{
		get;
	}
	abstract public string CutInImage
	{
		get;
	}
}

/// <summary>
/// Reads every value live from the wrapped MonsterInfo, so the skill reflects that monster's
/// current leader skill data. Every getter except CutInImage dereferences mi directly, so mi must
/// be non-null whenever they are read.
/// </summary>
public class LeaderSkillInfoImpl : LeaderSkillInfo
{
	MonsterInfo mi;
	public LeaderSkillInfoImpl(MonsterInfo mi)
	{
		this.mi = mi;
	}
	public override MonsterInfo Leader
	{
		get
		{
			return mi;
		}
	}
	public override int SkillId
	{
		get
		{
			return mi.LeaderSkillId;
		}
	}
	public override int SkillValue
	{
		get
		{
			return mi.LeaderSkillEffect;
		}
	}
	public override string ViewName
	{
		get
		{
			return mi.LeaderSkillName;
		}
	}
	public override string Detail
	{
		get
		{
			return mi.LeaderSkillShortDesc;
		}
	}
	public override string CutInImage
	{
		get
		{
			// Falls back to an empty string when there is no monster, so the cut-in gets no image
			// instead of throwing.
			if (mi != null)
			{
				return mi.GetMaster().ImageFile;
			}
			return string.Empty;
		}
	}
}

/// <summary>
/// Carries an explicit ID and value that do not depend on the monster's own leader skill data, and
/// builds its display text from them. For example, ID 218 with value 1 yields the name
/// "LeaderSkill-218" and the detail "ID=218 : Value=1". The monster may be null here, in which case
/// Leader returns null and CutInImage returns an empty string.
/// </summary>
public class DummyLeaderSkillInfo : LeaderSkillInfo
{
	MonsterInfo mi;
	int skillId;
	int skillValue;
	public DummyLeaderSkillInfo(MonsterInfo mi, int skillId, int skillValue)
	{
		this.mi = mi;
		this.skillId = skillId;
		this.skillValue = skillValue;
	}
	public override MonsterInfo Leader
	{
		get
		{
			return mi;
		}
	}
	public override int SkillId
	{
		get
		{
			return skillId;
		}
	}
	public override int SkillValue
	{
		get
		{
			return skillValue;
		}
	}
	public override string ViewName
	{
		get
		{
			return "LeaderSkill-" + skillId.ToString();
		}
	}
	public override string Detail
	{
		get
		{
			return "ID=" + skillId.ToString() + " : Value=" + skillValue.ToString();
		}
	}
	public override string CutInImage
	{
		get
		{
			if (mi != null)
			{
				return mi.GetMaster().ImageFile;
			}
			return string.Empty;
		}
	}
}

public class LeaderSkillManager
{
	//自動復活スキル
	LeaderSkillInfo CurrentAutoRevive = null;
	//個々独自の効果リーダースキル
	public List<LeaderSkillInfo> CurrentSkills = new List<LeaderSkillInfo>();
	/// <summary>
	/// Set false by StartLeaderSkill and back to true only when UpdateSequece finds the pending
	/// queue empty. It therefore reads true once every queued cut-in has been started.
	/// </summary>
	public bool IsStartAll = true;
	/// <summary>
	/// Skills waiting for their cut-in, processed first-in first-out, one per UpdateSequece call.
	/// </summary>
	Queue<LeaderSkillInfo> infos = new Queue<LeaderSkillInfo>();
	/// <summary>
	/// Preemptive-attack skills that have shown their cut-in and are waiting for a round to be
	/// playing before they attack.
	/// </summary>
	Queue<LeaderSkillInfo> queue = new Queue<LeaderSkillInfo>();
	/// <summary>
	/// Manager-wide switch read by most queries. When it is false, ratios return 1.0, counts return
	/// 0 and booleans return false.
	/// </summary>
	bool enable = true;
	/// <summary>
	/// Half-width of the square in which coins spawn: x and z are drawn from -2.5 to 2.5, and y is
	/// fixed at 7.
	/// </summary>
	const float Range = 2.5f;
	/// <summary>
	/// Coins dropped per matching team member per coin-shower skill. ChanceBoxLevelBoost also
	/// returns this value.
	/// </summary>
	const int CoinNum = 10;

	public LeaderSkillManager()
	{

	}
	/// <summary>
	/// Only enqueues. The cut-in, the move into CurrentSkills and the stat sync all happen later in
	/// UpdateSequece.
	/// </summary>
	public void StartLeaderSkill(LeaderSkillInfo l)
	{
		lock (infos)
		{
			IsStartAll = false;
			infos.Enqueue(l);
		}
	}
	/// <summary>
	/// Meant to be called every frame, since it uses Time.deltaTime. Each call either activates one
	/// pending skill or, once none are pending, fires at most one queued preemptive attack. After
	/// that it ticks the auto-revive window.
	/// </summary>
	public void UpdateSequece()
	{
		// Returns before anything else, so while a cut-in animates, no skill activates, no
		// preemptive attack fires and the auto-revive timer does not count down.
		if (MissionGlobal.Stage.GUI2D.SkillCutIn.IsAnimation())
		{
			return;
		}
		// Only one skill is dequeued per call, so three queued skills take at least three calls,
		// each waiting for the previous cut-in to finish.
		if (infos.Count > 0)
		{
			lock (infos)
			{
				LeaderSkillInfo l = infos.Dequeue();
				SkillCutInParam cutInParam = new SkillCutInParam();
				cutInParam.NoPause = true;
				cutInParam.SkillName = l.ViewName;
				cutInParam.Detail = l.Detail;
				cutInParam.CutInTime = SkillCutInParam.CutInTimeDefine.Long;
				cutInParam.CutInType = SkillCutInParam.CutInTypeDefine.LeaderSkill;
				var _master = l.Leader;
				if (_master != null)
				{
					cutInParam.MonsterImageFile = _master.GetMaster().ImageFile;
					cutInParam.MonsterName = _master.GetMaster().ViewName;
					cutInParam.Rarity = _master.Rarity;
				}
				// Drop and coin effects are passed to the cut-in as its end callback rather than
				// run here. The ID sets in these two checks are disjoint, so at most one callback
				// is assigned.
				if (LeaderSkillUtil.IsDropSkillBox(l.SkillId))
				{
					cutInParam.EndCallBack = DropSkillBox;
				}
				if (LeaderSkillUtil.IsCoinShower(l.SkillId))
				{
					cutInParam.EndCallBack = DropCoinRandom;
				}
				// Preemptive skills are still added to CurrentSkills below. They are also held
				// here so the attack can wait until the else branch sees a playing round.
				if (LeaderSkillUtil.IsPreemptiveAttack(l.SkillId))
				{
					queue.Enqueue(l);
				}
				MissionGlobal.Stage.GUI2D.SkillCutIn.StartCutIn(cutInParam);
				// Flashes the start effect only on panels whose monster passes the species check
				// for this skill.
				FlushStartEffect(l);

				// The skill must be in CurrentSkills before the sync, because _SyncMaxHP,
				// _SkillStockUp and _SkillCountUp read only that list. The sync refills team HP
				// after every activation.
				CurrentSkills.Add(l);

				SyncSkillToMonsterData();
			}
		}
		else
		{
			IsStartAll = true;
			// Preemptive attacks are held until the controller reports a playing round, and only
			// one is fired per call.
			if (queue.Count > 0 && MissionGlobal.Controller.IsRoundPlaying())
			{
				lock (queue)
				{
					LeaderSkillInfo q = queue.Dequeue();
					// Disabled before attacking so that this entry, which also sits in
					// CurrentSkills, counts as spent.
					q.Enable = false;
					if (LeaderSkillUtil.IsPreemptiveAttack(q.SkillId))
					{
						_DoAttackQueue(q);
					}
				}
			}
		}
		// While CurrentAutoRevive is set, HasAutoRevive and UseAutoRevive keep answering from it.
		// With Timer set to 1.0 and frames of about 0.016 s, it clears after roughly 63 unpaused
		// calls.
		if (CurrentAutoRevive != null)
		{
			CurrentAutoRevive.Timer -= Time.deltaTime;
			if (CurrentAutoRevive.Timer < 0)
			{
				this.CurrentAutoRevive = null;
			}
		}
	}
	/// <summary>
	/// Turning skills back on re-arms only the skill stock entries, so _SkillStockUp can set
	/// SkillNumExtend again. It then rebuilds max HP without refilling it. Skill count up is not
	/// re-granted here. Turning skills off strips the bonuses through _ResetMonsterParam.
	/// </summary>
	public void SetEnableLeaderSkills(bool enable)
	{
		if (enable)
		{
			for (int i = 0; i < CurrentSkills.Count; i++)
			{
				if (LeaderSkillUtil.IsSkillStock(CurrentSkills[i].SkillId))
				{
					CurrentSkills[i].Enable = true;
				}
			}
			_SyncMaxHP(false);
			_SkillStockUp();
		}
		else
		{
			_ResetMonsterParam();
		}
		// Stored last, so the helpers above run regardless of the previous state. The query
		// methods read this flag from then on.
		this.enable = enable;
	}
	/* コンティニュー用に状態初期化 */
	public void OnContinue()
	{
		// Only auto-revive and skill count up are re-armed. _SkillCountUp then immediately grants
		// one more skill count to each matching monster and marks those entries spent again. Other
		// one-shot effects stay spent.
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			//自動復活はできる
			if (l.SkillId == LeaderSkillIds.AutoRevive)
			{
				l.Enable = true;
			}
			//スキルカウントアップは再付与できる
			if (LeaderSkillUtil.IsSkillCountUp(l.SkillId))
			{
				l.Enable = true;
			}
		}
		_SkillCountUp();
	}
	/// <summary>
	/// Does not consume anything. Returns true while a revive window is open or while any
	/// AutoRevive entry is still enabled.
	/// </summary>
	public bool HasAutoRevive()
	{
		if (!enable)
		{
			return false;
		}

		if (CurrentAutoRevive != null)
		{
			return true;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (l.SkillId != LeaderSkillIds.AutoRevive)
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			return true;
		}
		return false;
	}
	/// <summary>
	/// Returns the revive amount, or 0 when nothing is available or the manager is disabled. Within
	/// the 1 s window, repeated calls return the same value without spending another entry. With
	/// two AutoRevive entries, the second can be used only after the window clears.
	/// </summary>
	public int UseAutoRevive()
	{
		if (!enable)
		{
			return 0;
		}
		if (CurrentAutoRevive != null)
		{
			return CurrentAutoRevive.SkillValue;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (l.SkillId != LeaderSkillIds.AutoRevive)
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			// The entry is disabled before it becomes the current window, so it cannot be picked
			// again until OnContinue re-arms it.
			l.Enable = false;
			this.CurrentAutoRevive = l;
			this.CurrentAutoRevive.Timer = 1.0f;
			return l.SkillValue;
		}
		return 0;
	}
	/// <summary>
	/// Counts matching entries while ignoring both Enable flags; two DoubleChance entries return 2.
	/// </summary>
	public int GetAdditionalChanceBoxCount()
	{
		int boost = 0;
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (l.SkillId == LeaderSkillIds.DoubleChance)
			{
				boost++;
			}
		}
		return boost;
	}
	/// <summary>
	/// Returns CoinNum, which is 10, as soon as any ChanceLVMax entry exists, and -1 otherwise.
	/// Neither Enable flag is consulted.
	/// </summary>
	public int ChanceBoxLevelBoost()
	{
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (l.SkillId == LeaderSkillIds.ChanceLVMax)
			{
				return CoinNum;
			}
		}
		return -1;
	}
	/// <summary>
	/// Bonuses are additive. A monster matched by two enabled attack skills with values 10 and 15
	/// gets 1.0 + 0.10 + 0.15 = 1.25. With no matching skill, the result stays 1.0.
	/// </summary>
	public float AttackRatio(MonsterInfo mi)
	{
		float ratio = 1.0f;
		if (!enable)
		{
			return ratio;
		}
		if (mi == null)
		{
			return ratio;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsAttackRatio(l.SkillId))
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, mi))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			ratio += (l.SkillValue * 0.01f);
		}
		return ratio;
	}
	/// <summary>
	/// Same additive scheme as AttackRatio, applied to the combo attack IDs.
	/// </summary>
	public float ComboAttackRatio(MonsterInfo mi)
	{
		float ratio = 1.0f;
		if (!enable)
		{
			return ratio;
		}
		if (mi == null)
		{
			return ratio;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsComboAttackRatio(l.SkillId))
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, mi))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			ratio += (l.SkillValue * 0.01f);
		}
		return ratio;
	}
	/// <summary>
	/// Same additive scheme as AttackRatio, applied to the critical attack IDs.
	/// </summary>
	public float CriticalAttackRatio(MonsterInfo mi)
	{
		float ratio = 1.0f;
		if (!enable)
		{
			return ratio;
		}
		if (mi == null)
		{
			return ratio;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsCriticalAttackRatio(l.SkillId))
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, mi))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			ratio += (l.SkillValue * 0.01f);
		}
		return ratio;
	}
	/// <summary>
	/// Sums SkillValue as flat levels; two matching skills with value 1 each give 2.
	/// </summary>
	public int AdditionalSkillLevel(MonsterInfo mi)
	{
		int level = 0;
		if (!enable)
		{
			return level;
		}
		if (mi == null)
		{
			return level;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsSkillLevel(l.SkillId))
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, mi))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			level += l.SkillValue;
		}
		return level;
	}
	/// <summary>
	/// Takes the largest matching percentage instead of summing, and never lowers the input. With
	/// skills of 70 and 50, the candidate is 0.7: an input of 0.5 returns 0.7, while an input of
	/// 0.8 returns 0.8.
	/// </summary>
	public float AttributeRevise(MonsterInfo mi, float originalValue)
	{
		float ratio = 0;
		if (!enable)
		{
			return originalValue;
		}
		if (mi == null)
		{
			return originalValue;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsAttributeRevise(l.SkillId))
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, mi))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			float cand = (l.SkillValue * 0.01f);
			if (cand > ratio)
			{
				ratio = cand;
			}
		}
		if (ratio > originalValue)
		{
			return ratio;
		}
		else
		{
			return originalValue;
		}
	}
	/// <summary>
	/// The HP ratio is that of the whole team, not of mi. Matching values are summed. At a ratio of
	/// 0.4, only the 5005 skills qualify; at 0.3 or below, both kinds do.
	/// </summary>
	public int PinchCriticalProbability(MonsterInfo mi)
	{
		int value = 0;
		if (!enable)
		{
			return value;
		}
		if (mi == null)
		{
			return value;
		}
		float hpRatio = MissionGlobal.Mission.MyMonsterTeam.GetHPRatio();
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsPinchCriticalProbability(l.SkillId, hpRatio))
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, mi))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			value += l.SkillValue;
		}
		return value;
	}
	/// <summary>
	/// Returns true on the first enabled blocking skill whose species matches the panel's monster.
	/// The skill is not consumed, so it keeps blocking.
	/// </summary>
	public bool BlockBadStatus(MonsterPanel2D panel)
	{
		if (!enable)
		{
			return false;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsBadStatusBlock(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			if (CheckSpeciesAndMonster(l, panel.GetMonsterInfo()))
			{
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// Additive like AttackRatio: one matching skill with value 30 gives a ratio of 1.3.
	/// </summary>
	public float CureBoostRatio(MonsterPanel2D panel)
	{
		float ratio = 1.0f;
		if (!enable)
		{
			return ratio;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsCureBoost(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			if (!CheckSpeciesAndMonster(l, panel.GetMonsterInfo()))
			{
				continue;
			}
			ratio += (l.SkillValue * 0.01f);
		}
		return ratio;
	}
	/// <summary>
	/// Only skills whose Leader is this exact MonsterInfo instance are considered. Returns the
	/// species code of the first share skill found, or 0. Neither Enable flag is checked.
	/// </summary>
	public int SkillBoxShareSpecies(MonsterInfo mi)
	{
		if (CurrentSkills.Count <= 0)
		{
			return 0;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!ReferenceEquals(l.Leader, mi))
			{
				continue;
			}
			if (LeaderSkillUtil.IsSkillBoxShare(l.SkillId))
			{
				return LeaderSkillUtil.GetSkillSpecies(l.SkillId);
			}
		}
		return 0;
	}
	/// <summary>
	/// Order of work: max HP is rebuilt with a full refill, then skill stock and skill count up are
	/// applied. The latter two affect only entries that are still enabled.
	/// </summary>
	private void SyncSkillToMonsterData()
	{
		_SyncMaxHP(true);
		_SkillStockUp();
		_SkillCountUp();
	}
	/// <summary>
	/// A species code of 0 matches every monster. That covers AutoRevive, ChanceLVMax, DoubleChance
	/// and any ID absent from GetSkillSpecies. A null skill or monster never matches.
	/// </summary>
	private bool CheckSpeciesAndMonster(LeaderSkillInfo ls, MonsterInfo mi)
	{
		if (ls == null || mi == null)
		{
			return false;
		}
		int ss = LeaderSkillUtil.GetSkillSpecies(ls.SkillId);
		if (ss == 0)
		{
			return true;
		}
		else if (ss == mi.GetMaster().Species)
		{
			return true;
		}
		else
		{
			return false;
		}
	}
	/// <summary>
	/// Walks the on-screen monster panels rather than the team list, so only monsters shown in a
	/// panel flash.
	/// </summary>
	private void FlushStartEffect(LeaderSkillInfo ls)
	{
		var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < monsterPanels.Count; i++)
		{
			var panel = monsterPanels[i];
			if (CheckSpeciesAndMonster(ls, panel.GetMonsterInfo()))
			{
				panel.EffectLeaderSkillStart.StartEffect();
			}
		}
	}
	/// <summary>
	/// Zeroes every member's AdditionalMaxHP first and then rebuilds it from all enabled max HP
	/// skills, so repeated calls do not stack. Each matching skill adds its value; for example,
	/// skills of 100 and 300 both matching one monster give it +400.
	/// </summary>
	private void _SyncMaxHP(bool fullhp)
	{
		//全員リセット
		var teamInfo = MissionGlobal.Mission.MyMonsterTeam;
		for (int i = 0; i < teamInfo.Count(); i++)
		{
			teamInfo.GetMonster(i).AdditionalMaxHP = 0;
		}
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsMaxHP(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			for (int k = 0; k < teamInfo.Count(); k++)
			{
				var mi = teamInfo.GetMonster(k);
				if (CheckSpeciesAndMonster(l, mi))
				{
					mi.AdditionalMaxHP += l.SkillValue;
				}
			}
		}
		if (fullhp)
		{
			MissionGlobal.Mission.MyMonsterTeam.FullHP();
		}
	}
	/// <summary>
	/// Each enabled count-up skill fires once and is then disabled. Every matching panel monster
	/// gains one skill use, the auditor records it as a skill box pickup, and the panel is sent a
	/// status update.
	/// </summary>
	private void _SkillCountUp()
	{
		var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsSkillCountUp(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			l.Enable = false;
			for (int k = 0; k < monsterPanels.Count; k++)
			{
				var mi = monsterPanels[k].GetMonsterInfo();
				if (CheckSpeciesAndMonster(l, mi))
				{
					mi.PlusSkillNum(1);
					MissionGlobal.Auditor.SkillBox.OnGetSkillBox();
					MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, monsterPanels[k]);
				}
			}
		}
	}
	/// <summary>
	/// SkillNumExtend is assigned 1, not incremented, so several stock skills matching the same
	/// monster still give it an extension of 1. Each skill is disabled after it is applied, and
	/// SetEnableLeaderSkills can re-arm it.
	/// </summary>
	private void _SkillStockUp()
	{
		var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsSkillStock(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			l.Enable = false;
			for (int k = 0; k < monsterPanels.Count; k++)
			{
				var mi = monsterPanels[k].GetMonsterInfo();
				if (CheckSpeciesAndMonster(l, mi))
				{
					mi.SkillNumExtend = 1;
					MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, monsterPanels[k]);
				}
			}
		}
	}
	/// <summary>
	/// Removes the stock and HP bonuses from every panel monster. It then clamps the current skill
	/// count to the reduced maximum, so a monster holding 3 uses with a new max of 2 keeps 2. After
	/// the bonus HP is removed, team HP can exceed its maximum, in which case FullHP is called.
	/// </summary>
	private void _ResetMonsterParam()
	{
		var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int k = 0; k < monsterPanels.Count; k++)
		{
			var mi = monsterPanels[k].GetMonsterInfo();
			mi.SkillNumExtend = 0;
			mi.AdditionalMaxHP = 0;
			if (mi.GetSkillNum() > mi.GetSkillNumMax())
			{
				mi.SetSkillNum(mi.GetSkillNumMax());
			}
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, monsterPanels[k]);
		}
		if (MissionGlobal.Mission.MyMonsterTeam.GetHP() > MissionGlobal.Mission.MyMonsterTeam.GetHPMax())
		{
			MissionGlobal.Mission.MyMonsterTeam.FullHP();
		}
	}
	/// <summary>
	/// Runs as a cut-in end callback. Each enabled drop skill is spent once and drops one skill box
	/// per matching team member, so a species skill matching three members drops three boxes.
	/// </summary>
	private void DropSkillBox()
	{
		var teamInfo = MissionGlobal.Mission.MyMonsterTeam;
		var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;

		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsDropSkillBox(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			l.Enable = false;

			for (int k = 0; k < teamInfo.Count(); k++)
			{
				var mi = teamInfo.GetMonster(k);
				if (CheckSpeciesAndMonster(l, mi))
				{
					pool.DropObject(DropObjectType.SkillBox, pool.GetDropJewelPosition(), true, "SkillBoxSacrifice");
				}
			}
		}
	}
	/// <summary>
	/// Runs as a cut-in end callback. The coin count is summed over every enabled coin-shower skill
	/// before any coin is spawned: two matching members give 2 * CoinNum = 20 coins, each at a
	/// random x and z within Range.
	/// </summary>
	private void DropCoinRandom()
	{
		int dropCount = 0;
		var teamInfo = MissionGlobal.Mission.MyMonsterTeam;
		var pool = MissionGlobal.Stage.Stage3D.DropObjectPool;
		for (int i = 0; i < CurrentSkills.Count; i++)
		{
			var l = CurrentSkills[i];
			if (!LeaderSkillUtil.IsCoinShower(l.SkillId))
			{
				continue;
			}
			if (!l.Enable)
			{
				continue;
			}
			l.Enable = false;

			for (int k = 0; k < teamInfo.Count(); k++)
			{
				var mi = teamInfo.GetMonster(k);
				if (CheckSpeciesAndMonster(l, mi))
				{
					dropCount = dropCount + CoinNum;
				}
			}
		}
		for (int i = 0; i < dropCount; i++)
		{
			pool.DropObject(DropObjectType.CoinSilver,
					new Vector3(Random.Range(-Range, Range), 7.0f, Random.Range(-Range, Range)), true, "CoinFallSkill");
		}
	}
	/// <summary>
	/// Every matching panel monster starts one attack with a factor of 1 against every enemy panel,
	/// so two matching monsters and three enemies produce six attacks.
	/// </summary>
	private void _DoAttackQueue(LeaderSkillInfo ls)
	{
		var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < monsterPanels.Count; i++)
		{
			var mPanel = monsterPanels[i];
			var mi = mPanel.GetMonsterInfo();
			if (CheckSpeciesAndMonster(ls, mi))
			{
				var ePanels = MissionGlobal.Stage.GUI2D.EnemyPanels;
				for (int k = 0; k < ePanels.Count; k++)
				{
					MissionGlobal.Attack.StartAttack(new ProcAttack(ProcAttack.ProcType.MonsterToEnemy, mPanel, 1f, ePanels[k]));
				}
			}
		}
	}
}

/// <summary>
/// Derives from LeaderSkillIds so its switch statements can use the ID constants unqualified. Each
/// predicate selects one effect's IDs across all species groups.
/// </summary>
public class LeaderSkillUtil : LeaderSkillIds
{
	public LeaderSkillUtil()
	{
	}
	//リーダースキルのための種別判定
	public static int GetSkillSpecies(int skillId)
	{
		// IDs not listed here fall to 0, which CheckSpeciesAndMonster treats as applying to any
		// monster.
		switch (skillId)
		{
			case Attack_05_Dragon:
			case Attack_10_Dragon:
			case Attack_15_Dragon:
			case ComboAttack_05_Dragon:
			case ComboAttack_10_Dragon:
			case CriticalAttack_05_Dragon:
			case CriticalAttack_10_Dragon:
			case SkillLevel_01_Dragon:
			case AttributeRevise_70_Dragon:
			case PinchCritical_5005_Dragon:
			case PinchCritical_3010_Dragon:
			case HPMax_100_Dragon:
			case HPMax_200_Dragon:
			case HPMax_300_Dragon:
			case CureBoost_Dragon:
			case SkillCountUp_Dragon:
			case SkillStock_Dragon:
			case BlockBadStatus_Dragon:
			case CoinShower_Dragon:
			case SkillBoxShare_Dragon:
			case PreemptiveAttack_Dragon:
			case DropSkillBox_Dragon:
				return 5;

			case Attack_05_Heaven:
			case Attack_10_Heaven:
			case Attack_15_Heaven:
			case ComboAttack_05_Heaven:
			case ComboAttack_10_Heaven:
			case CriticalAttack_05_Heaven:
			case CriticalAttack_10_Heaven:
			case SkillLevel_01_Heaven:
			case AttributeRevise_70_Heaven:
			case PinchCritical_5005_Heaven:
			case PinchCritical_3010_Heaven:
			case HPMax_100_Heaven:
			case HPMax_200_Heaven:
			case HPMax_300_Heaven:
			case CureBoost_Heaven:
			case SkillCountUp_Heaven:
			case SkillStock_Heaven:
			case BlockBadStatus_Heaven:
			case CoinShower_Heaven:
			case SkillBoxShare_Heaven:
			case PreemptiveAttack_Heaven:
			case DropSkillBox_Heaven:
				return 3;

			case Attack_05_Hell:
			case Attack_10_Hell:
			case Attack_15_Hell:
			case ComboAttack_05_Hell:
			case ComboAttack_10_Hell:
			case CriticalAttack_05_Hell:
			case CriticalAttack_10_Hell:
			case SkillLevel_01_Hell:
			case AttributeRevise_70_Daemon:
			case PinchCritical_5005_Hell:
			case PinchCritical_3010_Hell:
			case HPMax_100_Hell:
			case HPMax_200_Hell:
			case HPMax_300_Hell:
			case CureBoost_Hell:
			case SkillCountUp_Hell:
			case SkillStock_Hell:
			case BlockBadStatus_Hell:
			case CoinShower_Hell:
			case SkillBoxShare_Hell:
			case PreemptiveAttack_Hell:
			case DropSkillBox_Hell:
				return 4;

			case Attack_05_DemiHuman:
			case Attack_10_DemiHuman:
			case Attack_15_DemiHuman:
			case ComboAttack_05_DemiHuman:
			case ComboAttack_10_DemiHuman:
			case CriticalAttack_05_DemiHuman:
			case CriticalAttack_10_DemiHuman:
			case SkillLevel_01_DemiHuman:
			case AttributeRevise_70_DemiHuman:
			case PinchCritical_5005_DemiHuman:
			case PinchCritical_3010_DemiHuman:
			case HPMax_100_DemiHuman:
			case HPMax_200_DemiHuman:
			case HPMax_300_DemiHuman:
			case CureBoost_DemiHuman:
			case SkillCountUp_DemiHuman:
			case SkillStock_DemiHuman:
			case BlockBadStatus_DemiHuman:
			case CoinShower_DemiHuman:
			case SkillBoxShare_DemiHuman:
			case PreemptiveAttack_DemiHuman:
			case DropSkillBox_DemiHuman:

			case IM_SkillBoxShare_DemiHuman:
			case IM_HPMax_300_DemiHuman:
			case IM_DropSkillBox_DemiHuman:
			case IM_PreemptiveAttack_DemiHuman:
			case IM_SkillCountUp_DemiHuman:
			case IM_CureBoost_DemiHuman:
			case IM_ComboAttack_10_DemiHuman:
			case IM_BlockBadStatus_DemiHuman:
			case IM_CriticalAttack_10_DemiHuman:
			case IM_Attack_15_DemiHuman:
			case IM_SkillLevel_01_DemiHuman:
			case IM_AttributeRevise_70_DemiHuman:
			case IM_CoinShower_DemiHuman:
				return 1;

			case Attack_05_Beast:
			case Attack_10_Beast:
			case Attack_15_Beast:
			case ComboAttack_05_Beast:
			case ComboAttack_10_Beast:
			case CriticalAttack_05_Beast:
			case CriticalAttack_10_Beast:
			case SkillLevel_01_Beast:
			case AttributeRevise_70_Beast:
			case PinchCritical_5005_Beast:
			case PinchCritical_3010_Beast:
			case HPMax_100_Beast:
			case HPMax_200_Beast:
			case HPMax_300_Beast:
			case CureBoost_Beast:
			case SkillCountUp_Beast:
			case SkillStock_Beast:
			case BlockBadStatus_Beast:
			case CoinShower_Beast:
			case SkillBoxShare_Beast:
			case PreemptiveAttack_Beast:
			case DropSkillBox_Beast:
				return 2;
			default:
				return 0;
		}
	}
	public static bool IsAttackRatio(int skillId)
	{
		switch (skillId)
		{
			case Attack_05_Dragon:
			case Attack_10_Dragon:
			case Attack_15_Dragon:
			case Attack_05_Heaven:
			case Attack_10_Heaven:
			case Attack_15_Heaven:
			case Attack_05_Hell:
			case Attack_10_Hell:
			case Attack_15_Hell:
			case Attack_05_DemiHuman:
			case Attack_10_DemiHuman:
			case Attack_15_DemiHuman:
			case Attack_05_Beast:
			case Attack_10_Beast:
			case Attack_15_Beast:
			case IM_Attack_15_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsComboAttackRatio(int skillId)
	{
		switch (skillId)
		{
			case ComboAttack_05_Dragon:
			case ComboAttack_10_Dragon:
			case ComboAttack_05_Heaven:
			case ComboAttack_10_Heaven:
			case ComboAttack_05_Hell:
			case ComboAttack_10_Hell:
			case ComboAttack_05_DemiHuman:
			case ComboAttack_10_DemiHuman:
			case ComboAttack_05_Beast:
			case ComboAttack_10_Beast:
			case IM_ComboAttack_10_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsCriticalAttackRatio(int skillId)
	{
		switch (skillId)
		{
			case CriticalAttack_05_Dragon:
			case CriticalAttack_10_Dragon:
			case CriticalAttack_05_Heaven:
			case CriticalAttack_10_Heaven:
			case CriticalAttack_05_Hell:
			case CriticalAttack_10_Hell:
			case CriticalAttack_05_DemiHuman:
			case CriticalAttack_10_DemiHuman:
			case CriticalAttack_05_Beast:
			case CriticalAttack_10_Beast:
			case IM_CriticalAttack_10_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsSkillLevel(int skillId)
	{
		switch (skillId)
		{
			case SkillLevel_01_Dragon:
			case SkillLevel_01_Heaven:
			case SkillLevel_01_Hell:
			case SkillLevel_01_DemiHuman:
			case SkillLevel_01_Beast:
			case IM_SkillLevel_01_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsAttributeRevise(int skillId)
	{
		switch (skillId)
		{
			case AttributeRevise_70_Dragon:
			case AttributeRevise_70_Heaven:
			case AttributeRevise_70_Daemon:
			case AttributeRevise_70_DemiHuman:
			case AttributeRevise_70_Beast:
			case IM_AttributeRevise_70_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	/// <summary>
	/// Both thresholds are inclusive, so a ratio of exactly 0.5 enables the 5005 group and exactly
	/// 0.3 enables both groups. Any ID outside these two groups returns false regardless of HP.
	/// </summary>
	public static bool IsPinchCriticalProbability(int skillId, float hpRatio)
	{
		switch (skillId)
		{
			case PinchCritical_5005_Dragon:
			case PinchCritical_5005_Heaven:
			case PinchCritical_5005_Hell:
			case PinchCritical_5005_DemiHuman:
			case PinchCritical_5005_Beast:
				if (hpRatio <= 0.5f)
				{
					return true;
				}
				else
				{
					return false;
				}

			case PinchCritical_3010_Dragon:
			case PinchCritical_3010_Heaven:
			case PinchCritical_3010_Hell:
			case PinchCritical_3010_DemiHuman:
			case PinchCritical_3010_Beast:
				if (hpRatio <= 0.3f)
				{
					return true;
				}
				else
				{
					return false;
				}
			default:
				return false;
		}
	}
	public static bool IsMaxHP(int skillId)
	{
		switch (skillId)
		{
			case HPMax_100_Dragon:
			case HPMax_200_Dragon:
			case HPMax_300_Dragon:
			case HPMax_100_Heaven:
			case HPMax_200_Heaven:
			case HPMax_300_Heaven:
			case HPMax_100_Hell:
			case HPMax_200_Hell:
			case HPMax_300_Hell:
			case HPMax_100_DemiHuman:
			case HPMax_200_DemiHuman:
			case HPMax_300_DemiHuman:
			case HPMax_100_Beast:
			case HPMax_200_Beast:
			case HPMax_300_Beast:
			case IM_HPMax_300_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsBadStatusBlock(int skillId)
	{
		switch (skillId)
		{
			case BlockBadStatus_Dragon:
			case BlockBadStatus_Heaven:
			case BlockBadStatus_Hell:
			case BlockBadStatus_DemiHuman:
			case BlockBadStatus_Beast:
			case IM_BlockBadStatus_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsCureBoost(int skillId)
	{
		switch (skillId)
		{
			case CureBoost_Dragon:
			case CureBoost_Heaven:
			case CureBoost_Hell:
			case CureBoost_DemiHuman:
			case CureBoost_Beast:
			case IM_CureBoost_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsSkillCountUp(int skillId)
	{
		switch (skillId)
		{
			case SkillCountUp_Dragon:
			case SkillCountUp_Heaven:
			case SkillCountUp_Hell:
			case SkillCountUp_DemiHuman:
			case SkillCountUp_Beast:
			case IM_SkillCountUp_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	/// <summary>
	/// Unlike the other effect predicates, this list has no IM_ entry.
	/// </summary>
	public static bool IsSkillStock(int skillId)
	{
		switch (skillId)
		{
			case SkillStock_Dragon:
			case SkillStock_Heaven:
			case SkillStock_Hell:
			case SkillStock_DemiHuman:
			case SkillStock_Beast:
				return true;
			default:
				return false;
		}
	}
	public static bool IsDropSkillBox(int skillId)
	{
		switch (skillId)
		{
			case DropSkillBox_Dragon:
			case DropSkillBox_Heaven:
			case DropSkillBox_Hell:
			case DropSkillBox_DemiHuman:
			case DropSkillBox_Beast:
			case IM_DropSkillBox_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsCoinShower(int skillId)
	{
		switch (skillId)
		{
			case CoinShower_Dragon:
			case CoinShower_Heaven:
			case CoinShower_Hell:
			case CoinShower_DemiHuman:
			case CoinShower_Beast:
			case IM_CoinShower_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsPreemptiveAttack(int skillId)
	{
		switch (skillId)
		{
			case PreemptiveAttack_Dragon:
			case PreemptiveAttack_Heaven:
			case PreemptiveAttack_Hell:
			case PreemptiveAttack_DemiHuman:
			case PreemptiveAttack_Beast:
			case IM_PreemptiveAttack_DemiHuman:
				return true;
			default:
				return false;
		}
	}
	public static bool IsSkillBoxShare(int skillId)
	{
		switch (skillId)
		{
			case SkillBoxShare_Dragon:
			case SkillBoxShare_Heaven:
			case SkillBoxShare_Hell:
			case SkillBoxShare_DemiHuman:
			case SkillBoxShare_Beast:
			case IM_SkillBoxShare_DemiHuman:
				return true;
			default:
				return false;
		}
	}
}
