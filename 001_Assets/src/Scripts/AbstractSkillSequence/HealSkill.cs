/*
 * Restores a share of the team's maximum HP as soon as the skill starts, with no timer or queue.
 * HasSkill accepts heal ids only while team HP is above zero, and StartSkill checks again before
 * healing.
 */
using UnityEngine;

public class HealSkill : AbstractSkillController {

	public override bool HasSkill(MonsterSkillInfo skillInfo) {
		int id = skillInfo.GetId();
		if (id == 118 || id == 119 || id == 120 || id == 121 || id == 1012) {
			
			//瀕死や戦闘不能ではない
			if (MissionGlobal.Mission.MyMonsterTeam.GetHP() > 0 ) {
				return true;
			}
		}
		return false;
	}
		
	public override void InitSkill() {
	}

	public override void StartSkill(MonsterSkillInfo skillInfo) {
		// Remaining time is zeroed first, so the skill counts as finished even when the heal is
		// skipped.
		skillInfo.SetRemainingTime(0);
		
		//戦闘不能ではない
		if (MissionGlobal.Mission.MyMonsterTeam.GetHP() == 0 ) {
			return;
		}
		
		int maxHp = MissionGlobal.Mission.MyMonsterTeam.GetHPMax();
		// The skill value is a percentage of max HP: 2000 max HP at value 25 heals 500, and any
		// fraction is truncated by the int casts.
		float plusHp = maxHp * skillInfo.GetSkillValue() * 0.01f;
		MissionGlobal.Mission.MyMonsterTeam.PlusHP((int)plusHp);
		MissionGlobal.Stage.GUI2D.EffectObjectPool.PutHealEffect((int)plusHp);
	}
	
	public override void UpdateSequence() {
	}
	
	public override void ForceCancel() {
	}
	
	public override void ForceCancelByOwner(MonsterInfo mi) {
	}
	
	public override bool IsEnableEffect(MonsterInfo mi) {
		return false;
	}
}
