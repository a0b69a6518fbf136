using UnityEngine;

/// <summary>
/// A MonsterSkillInfo that reads every value from its owning MonsterInfo on each call, so changes
/// to the owner's skill fields show up at once. As in the stored-value variant, a levelup target of
/// 1 boosts the skill value and 2 boosts the time.
/// </summary>
public class MonsterSkillInfoImpl : MonsterSkillInfo {

	private MonsterInfo owner;

	public MonsterSkillInfoImpl (MonsterInfo owner) {
		this.owner = owner;
	}
	
	public override MonsterInfo GetOwner() {
		return this.owner;
	}

	public override int GetId() {
		return owner.SkillId;
	}
		
	public override string GetViewName() {
		return owner.SkillName;
	}
	
	public override string GetDetail() {
		return owner.SkillShortDesc;
	}
	
	public override float GetTime() {
		if (owner.SkillLevelUpTarget == 2) {
			return owner.SkillExecTime + boost();
		} else {
			return owner.SkillExecTime;
		}
	}
	
	public override int GetSkillValue() {
		if (owner.SkillLevelUpTarget == 1) {
			return owner.SkillEffect + boost();
		} else {
			return owner.SkillEffect;
		}
	}
	
	/// <summary>
	/// Takes the image from the owner's master data.
	/// </summary>
	public override string GetCutInImage() {
		return owner.GetMaster().ImageFile;
	}

	public override int GetBaseSkillValue() {
		return owner.SkillEffect;
	}
	
	public override float GetBaseTime() {
		return owner.SkillExecTime;
	}
	
	public override int GetSkillLevel() {
		return owner.SkillLevel;
	}
	
	public override int GetLevelupValue() {
		return owner.SkillLevelUp;
	}
	
	public override int GetLevelupTarget() {
		return owner.SkillLevelUpTarget;
	}
	
	/// <summary>
	/// Boost is (owner level + extra leader levels - 1) times the owner's levelup amount: level 5,
	/// no extra, levelup 3 gives 12. Results of zero or below become 0.
	/// </summary>
	private int boost() {
		//スキルレベルはこことスキルレベル変化スキルで参照される
		int plus = (owner.SkillLevel + MissionGlobal.LeaderSkill.AdditionalSkillLevel(owner) - 1) * owner.SkillLevelUp;
		if ( plus <= 0) {
			plus = 0; //マイナスの値ではエラーが発生するため、ここでケアする
		}
			
		return plus;
	}
}
