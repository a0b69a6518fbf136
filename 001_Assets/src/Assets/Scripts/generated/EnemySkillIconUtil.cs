/*
 * Shows and hides the enemy status icons that several skills share. Showing always sets the icon
 * visible. Hiding takes effect only if no other enabled skill still uses that icon, so the icon
 * stays up until its last user is gone. Callers clear their own IsEnable before asking to hide, so
 * they do not count toward keeping the icon.
 */
using UnityEngine;

public class EnemySkillIconUtil {
	public EnemySkillIconUtil() {
	}

	public static void SetVisibleShieldIcon(bool visible, EnemyPanel2D panel) {
		if (visible) {
			panel.SkillIcons.SetVisible("Shield", true);
		} else {
			// StopCritical and LowComboBlock are checked for any owner, so either one keeps every
			// panel's shield. PowerZeroAttribute and DamageLimit count only when this panel owns
			// them.
			if (!MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.StopCritical) &&
			    !MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.PowerZeroAttribute, panel) &&
			    !MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.LowComboBlock) &&
			    !MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.DamageLimit, panel))
			{
				panel.SkillIcons.SetVisible("Shield", false);
			}		
		}
	}

	public static void SetVisibleAngryIcon(bool visible, EnemyPanel2D panel) {
		if (visible) {
			panel.SkillIcons.SetVisible("PowerUpOnDamaged", true);
		} else {
			// Both checks ignore the owner, so an enabled skill on any enemy keeps this panel's
			// icon visible.
			if (!MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.PowerUpOnDamaged) &&
			    !MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.ComboLimit))
			{
				panel.SkillIcons.SetVisible("PowerUpOnDamaged", false);
			}
		}
	}

	public static void SetVisibleHeartIcon(bool visible, EnemyPanel2D panel) {
		if (visible) {
			panel.SkillIcons.SetVisible("Heart", true);
		} else {
			// Only an AttackForHeal skill owned by this panel keeps the heart icon.
			if (!MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.AttackForHeal, panel))
			{
				panel.SkillIcons.SetVisible("Heart", false);
			}		
		}
	}

	public static void SetVisibleATDownIcon(bool visible, EnemyPanel2D panel) {
		if (visible) {
			panel.SkillIcons.SetVisible("ATDown", true);
		} else {
			if (!MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.FallAT, panel))
			{
				panel.SkillIcons.SetVisible("ATDown", false);
			}		
		}
	}
}
