/*
 * A MonsterSkillInfo whose values are stored in fields instead of read from a live monster. It can
 * be built from raw numbers, from raw numbers plus text and owner, from a copy of another skill,
 * or from a skill data row. GetTime and GetSkillValue add a level boost only to the quantity
 * chosen by levelupTarget: 1 boosts the value, 2 boosts the time. Owner and skill level can be
 * changed later, and this changes later boost results.
 */
using UnityEngine;

public class DummyMonsterSkillInfo : MonsterSkillInfo {

	private MonsterInfo owner;
	private int dummyId;
	private float time;
	private int skillValue;
	private int skillLevel;
	private int levelupValue;
	private int levelupTarget;
	/// <summary>
	/// Field initializers run before any constructor, so constructors that do not set these keep
	/// these defaults; the data-row constructor keeps the default cut-in image.
	/// </summary>
	private string cutInImage = "monster_l_6024";
	private string viewName = "Test";
	private string detail = "Test Mode.";

	/// <summary>
	/// Owner is not set here; SetOwner can supply it before boost is needed.
	/// </summary>
	public DummyMonsterSkillInfo (int skillId, float time, int skillValue, int skillLevel, int levelupValue, int levelupTarget) {
		this.dummyId = skillId;
		this.time = time;
		this.skillValue = skillValue;
		this.skillLevel = skillLevel;
		this.levelupValue = levelupValue;
		this.levelupTarget = levelupTarget;
	}
	
	public DummyMonsterSkillInfo (int skillId, float time, int skillValue, int skillLevel, int levelupValue, int levelupTarget, 
		string cutInImage, string viewName, string detail, MonsterInfo owner) {
		this.dummyId = skillId;
		this.time = time;
		this.skillValue = skillValue;
		this.skillLevel = skillLevel;
		this.levelupValue = levelupValue;
		this.levelupTarget = levelupTarget;
		this.cutInImage = cutInImage;
		this.viewName = viewName;
		this.detail = detail;
		this.owner = owner;
	}
	
	//カットインのみ表示したいなど
	public DummyMonsterSkillInfo (MonsterSkillInfo s) {
		this.dummyId = s.GetId();
		this.time = s.GetBaseTime();
		this.skillValue = s.GetBaseSkillValue();
		this.skillLevel = s.GetSkillLevel();
		this.levelupValue = s.GetLevelupValue();
		this.levelupTarget = s.GetLevelupTarget();
		this.cutInImage = s.GetCutInImage();
		this.viewName = s.GetViewName();
		this.detail = s.GetDetail();
		this.owner = s.GetOwner();
	}
	
	/// <summary>
	/// exec_time is cast to float, and effect becomes the base skill value.
	/// </summary>
	public DummyMonsterSkillInfo(MonsterInfo owner, DataSkillRow row, int skillLevel) {
		this.owner = owner;
		this.dummyId = row.id;
		this.time = (float)row.exec_time;
		this.skillValue = row.effect;
		this.levelupValue = row.levelup;
		this.levelupTarget = row.levelup_target;
		this.viewName = row.name_ja;
		this.detail = row.info_mission;
		this.skillLevel = skillLevel;
	}
	
	public override MonsterInfo GetOwner() {
		return this.owner;
	}

	public void SetOwner(MonsterInfo owner) {
		this.owner = owner;
	}
	
	public override int GetId() {
		return dummyId;
	}
		
	public override string GetViewName() {
		return viewName;
	}
	
	public override string GetDetail() {
		return detail;
	}
	
	public override float GetTime() {
		if (levelupTarget == 2) {
			return time + boost();
		} else {
			return time;
		}
	}
	
	public override int GetSkillValue() {
		if (levelupTarget == 1) {
			return skillValue + boost();
		} else {
			return skillValue;
		}
	}
	
	public override int GetBaseSkillValue() {
		return this.skillValue;
	}
	
	public override float GetBaseTime() {
		return this.time;
	}
	
	public override string GetCutInImage() {
		return cutInImage;
	}
	
	public override int GetSkillLevel() {
		return this.skillLevel;
	}
	
	public override int GetLevelupValue() {
		return this.levelupValue;
	}
	
	public override int GetLevelupTarget() {
		return this.levelupTarget;
	}

	public void SetSkillLevel(int skillLevel) {
		this.skillLevel = skillLevel;
	}

	/// <summary>
	/// Effective level minus one, times levelupValue: level 3 with one extra leader level and
	/// levelupValue 2 gives (3 + 1 - 1) * 2 = 6. Level 1 with no extra gives 0, and any negative
	/// result is clamped to 0.
	/// </summary>
	private int boost() {
		//スキルレベルはこことスキルレベル変化スキルで参照される
		int plus = (skillLevel + MissionGlobal.LeaderSkill.AdditionalSkillLevel(owner) - 1) * levelupValue;
		if ( plus <= 0) {
			plus = 0; //マイナスの値ではエラーが発生するため、ここでケアする
		}
			
		return plus;
	}
}
