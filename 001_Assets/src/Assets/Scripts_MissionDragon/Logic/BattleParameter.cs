/*
 * Defines how each enemy skill behaves in battle as a subclass of AbstractEnemySkill, plus a
 * factory that turns a skill id into the matching object. Each skill reacts to mission messages in
 * OnMessage. A trigger message (round start, attack start or damage) first checks the global stop
 * flag. It then sets IsEnable and IsEndSkill so the skill fires only once, and starts a cut-in
 * whose end callback applies the effect. OnContinue or OnDead usually call ForceCancel to undo the
 * effect, and the per-panel overload undoes it for one monster. IsTarget lets other code ask
 * whether a given monster is affected, and MissionGlobal holds the state shared between skills.
 */
using UnityEngine;
using System.Collections.Generic;


/// <summary>
/// 敵モンスターの属性変化スキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillAttribute : AbstractEnemySkill
{
	/// <summary>
	/// Panels hit by the attribute change. The list is filled under a lock when the skill activates
	/// and emptied by ForceCancel, so IsTarget only reports monsters that were on the field at
	/// activation.
	/// </summary>
	public List<MonsterPanel2D> Targets = new List<MonsterPanel2D>();
	
	/// <summary>
	/// Fires at most once per instance: IsEndSkill stays true after the first activation, so later
	/// OnAttackStart messages do nothing even after ForceCancel clears IsEnable.
	/// </summary>
	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch ( type ) {
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			// A defeated owner, with HP zero or below, does not cast.
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			if ( IsEnable == false && IsEndSkill == false ) {
				// Clears attribute overrides from both the player and the enemy side before this
				// one takes effect.
				MissionGlobal.Skill.ForceCancelChangeAttributeSkills();
				MissionGlobal.EnemySkill.ForceCancelChangeAttributeSkills();
				IsEnable = true;
				IsEndSkill = true;
				lock ( Targets ) {
					var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
					for ( var i = 0; i < monsterPanels.Count; i++ ) {
						Targets.Add( monsterPanels[i] );
					}
				}
				// This class's StartCutInAnimation is passed as the start callback, so icons pop
				// when the cut-in begins. Monsters are told to refresh their status only when it
				// ends.
				StartCutInAnimation( StartCutInAnimation, EndCutInAnimation );
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	/// <summary>
	/// Maps the five All* skill ids to attribute constants. Any other id leaves the result at 0;
	/// for example, Bomber gives 0, and GetIconBySkillId then asks SkillIcons for the icon of
	/// attribute 0.
	/// </summary>
	public static int GetAttributeBySkillId(int skillId) {
		int attribute = 0;
		switch(skillId) {
		case EnemySkillId.AllLight: attribute = MonsterDefines.Attribute.A_LIGHT; break;
		case EnemySkillId.AllFlare: attribute = MonsterDefines.Attribute.A_FIRE; break;
		case EnemySkillId.AllTree: attribute = MonsterDefines.Attribute.A_WOOD; break;
		case EnemySkillId.AllDark: attribute = MonsterDefines.Attribute.A_DARK; break;
		case EnemySkillId.AllAqua: attribute = MonsterDefines.Attribute.A_WATER; break;
		}
		return attribute;
	}
	
	public static string GetIconBySkillId(int skillId) {
		return SkillIcons.GetAttributeIcon(GetAttributeBySkillId(skillId));
	}
	
	/// <summary>
	/// IsEnable is cleared first, so a second call does nothing. The status broadcast is sent
	/// before Targets is emptied.
	/// </summary>
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
			MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
			lock(Targets) {
				Targets.Clear();
			}
		}
	}
	
	/// <summary>
	/// Removes a single panel from the effect without touching IsEnable. A panel that is not in
	/// Targets returns early with no message, so repeated calls for the same panel are harmless.
	/// </summary>
	public override void ForceCancel(MonsterPanel2D target) {
		lock(Targets) {
			if(Targets.Contains(target) == false) {
				return;
			}
			Targets.Remove(target);
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, target);
		}
	}
	
	/// <summary>
	/// Linear scan under the same lock the writers use. A monster counts as a target when its
	/// MonsterInfo compares equal with == to mi.
	/// </summary>
	public override bool IsTarget(MonsterInfo mi) {
		lock ( Targets ) {
			for ( var i = 0; i < Targets.Count; i++ ) {
				if ( Targets[i].GetMonsterInfo() == mi ) {
					return true;
				}
			}
			return false;
		}
	}

	/// <summary>
	/// 演出
	/// </summary>
	public void StartCutInAnimation() {
		// Shows the icon for this skill's attribute on every monster while the cut-in plays.
		PopIconAllMonster( GetIconBySkillId(this.SkillId) );
	}

	public void EndCutInAnimation() {
		UnPopIconAllMonster();
		MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
	}

}

/// <summary>
/// 敵モンスターの目つぶしスキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillBlind : AbstractEnemySkill
{
	/// <summary>
	/// Seconds accumulated since the last poison tick. Only the PoisonBlind variant advances it.
	/// </summary>
	private float timerPoison = 0.0f;
	
	public override void OnMessage( MissionMessage type, System.Object msg ) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if ( IsEnable == false && IsEndSkill == false ) {
				IsEnable = true;
				IsEndSkill = true;
				// No start callback is passed: the blind overlay is enabled only when the cut-in
				// ends, with the skill id telling the manager which variant to show.
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		case MissionMessage.OnUpdate:
			if ( IsEnable ) {
				// Only PoisonBlind deals periodic damage; plain Blind just keeps the overlay up.
				if(this.SkillId==EnemySkillId.PoisonBlind) PoisonProc();
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
			// Both blind variants share the overlay, so it is disabled only when the enemy skill
			// manager reports neither Blind nor PoisonBlind as enabled. This instance's IsEnable
			// is cleared before the check.
			if(MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.Blind)==false && MissionGlobal.EnemySkill.HasEnableSkill(EnemySkillId.PoisonBlind)==false)
				MissionGlobal.Stage.GUI2D.BlindEraserManager.Disable();
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}

	public void EndCutInAnimation() {
		MissionGlobal.Stage.GUI2D.BlindEraserManager.Enable( this.SkillId );
	}
	
	private void PoisonProc()
	{
		// Adds the frame time each update. With SkillValueSub = 3, a tick fires on the first frame
		// where the total passes 3 seconds, and the reset to 0 discards any overshoot.
		this.timerPoison += Time.deltaTime;
		// While team HP is zero no damage is dealt and the timer keeps growing, so the next tick
		// fires on the first frame HP is above zero again.
		if( timerPoison>this.SkillValueSub && MissionGlobal.Mission.MyMonsterTeam.GetHP()>0 )
		{
			// SkillValue is dealt as MonsterPoison damage through the attack system, with no
			// attacker set.
			ProcAttack proc = new ProcAttack();
			proc.Type     = ProcAttack.ProcType.MonsterPoison;
			proc.DamagePoint=this.SkillValue;
			proc.Attacker   = null;// 無属性なので不要
			MissionGlobal.Attack.StartAttack( proc ); // 無属性ダメージ
			timerPoison=0.0f;
		}
	}
}

/// <summary>
/// 敵ボマー有効ならボマー情報を保持するクラス
/// </summary>
public class EnemySkillBomber : AbstractEnemySkill {
	
	/// <summary>
	/// Has no enabled state: each instance drops one bomb on its first unblocked round start, so
	/// ForceCancel and IsTarget have nothing to undo.
	/// </summary>
	public override void OnMessage( MissionMessage type, System.Object msg ) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(IsEndSkill==false) {
				IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		}
	}

	public override void ForceCancel() {

	}
	
	public override void ForceCancel(MonsterPanel2D target) {

	}

	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		// The drop pool places a bomb object under the owner at its coin drop position. It gets
		// SkillValue as its damage and a zero rotation.
		Bomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget( Owner, Owner.DropCoinPosition, DropObjectType.Bomb ) as Bomb;
		bomb.Damage = this.SkillValue;
		bomb.transform.rotation = Quaternion.Euler(0f,0f,0f);
	}
	
}

/// <summary>
/// Follows the same flow as EnemySkillBomber, but switches the bomb to the HalfDeath type before
/// setting its damage.
/// </summary>
public class EnemySkillBomberHalfDeath : AbstractEnemySkill {
	
	public override void OnMessage( MissionMessage type, System.Object msg ) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(IsEndSkill==false) {
				IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		}
	}
	
	public override void ForceCancel() {
		
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
		
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		Bomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget( Owner, Owner.DropCoinPosition, DropObjectType.Bomb ) as Bomb;
		bomb.SetBombType(Bomb.BombTypeEnum.HalfDeath);
		bomb.Damage = this.SkillValue;
		bomb.transform.rotation = Quaternion.Euler(0f,0f,0f);
	}
}
/// <summary>
/// 敵モンスターのカメレオンスキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillChameleon : AbstractEnemySkill
{
	/// <summary>
	/// Attribute the chameleon currently shows. It is reset to the owner's own attribute at each
	/// round start and on cancel, and replaced by the chosen weak attribute when the cut-in ends.
	/// </summary>
	public int Attribute;
	
	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			// Runs at every round start, whatever the stop flag says.
			Attribute = Owner.GetMonsterInfo().Attribute;
			break;
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			if ( IsEnable == false && IsEndSkill == false ) {
				IsEnable = true;
				IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
			Owner.SkillIcons.SetVisible("Chameleon", false);
			// Reads the owner's base attribute again and shows its icon, so the display matches
			// the monster after the skill ends.
			Attribute = Owner.GetMonsterInfo().Attribute;
			Owner.AttributeIcons.SetVisible(Attribute, true);
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}

	/// <summary>
	/// 演出
	/// </summary>
	public void EndCutInAnimation() {
		Owner.SkillIcons.SetVisible("Chameleon", true);

		// The chameleon icon is shown before the attribute is picked and the status broadcast goes
		// out.
		Shuffle();
	}
	
	private void Shuffle() {
		Attribute = this.GetWeakAttribute();
		Owner.AttributeIcons.SetVisible(Attribute, true);
		MissionMessageProxy.SendToMonsters(MissionMessage.OnStatusChanged, null);
	}
	
	/// <summary>
	/// Tries attribute ids 1 through 6 and keeps the one with the lowest total team damage. On a
	/// tie, Random.Range(0, 2) yields 0 or 1, so the newer candidate replaces the kept one half the
	/// time. With damages 10, 5, 5, 8, 9, 12, id 2 is taken, then id 3 has a 50% chance. In a
	/// three-way tie the last candidate wins with chance 1/2 and the other two with 1/4 each.
	/// </summary>
	private int GetWeakAttribute() {
		var attribute = 6;
		// Starts far above any normal sum, so the first attribute tried replaces the default 6.
		var min       = 99999f;
		for(var i = 1; i < 7; i++) {
			var value  = this.calcDamage(i);
			var change = false;
			if(value == min) {
				if(UnityEngine.Random.Range(0, 2) == 0) {
					change = true;
				}
			} else if(value < min) {
				change = true;
			}
			if(change) {
				attribute = i;
				min = value;
			}
		}
		return attribute;
	}
	
	/// <summary>
	/// Sums, over the player's team, the attribute multiplier times AttackPoint divided by the
	/// attack-turn max. For example, a multiplier of 2, AttackPoint 300 and a turn max of 3 give
	/// 200. A turn max of 0 is treated as 1 so the division stays valid.
	/// </summary>
	private float calcDamage(int defenseAttribute) {
		var damage = 0.0f;
		var monsterTeam = MissionGlobal.Mission.MyMonsterTeam;
		for(var i = 0; i < monsterTeam.Count(); i++) {
			var monsterInfo = monsterTeam.GetMonster(i);
			var maxPara = monsterInfo.GetAttackTurnMax();
			if(maxPara == 0) {
				maxPara = 1;
			}
			damage += AttackLogic.CompareAttribute(AttackLogic.GetAttributeAfterSkills(monsterInfo), defenseAttribute) * monsterInfo.AttackPoint / maxPara;
		}
		return damage;
	}
}

/// <summary>
/// 敵モンスターのコイン塔スキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillCoinTower : AbstractEnemySkill {
	
	public override void OnMessage( MissionMessage type, System.Object msg ) {
		switch ( type ) {
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			if(IsEndSkill==false && IsEnable==false) {
				IsEnable = true;
				IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}

	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	/// <summary>
	/// Only CoinTowerLR adds coins: SkillValue silver coins at the coin tower's enemy wall centre.
	/// </summary>
	public void EndCutInAnimation() {
		switch (SkillId) {
		case EnemySkillId.CoinTowerLR:
			{
				CoinTowerManager ctm = MissionGlobal.Stage.Stage3D.DropObjectPool.CoinTower;

				ctm.AddCoin( ctm.EnemyWallCenter, DropObjectType.CoinSilver, this.SkillValue );
			}
			break;
		}
		// The skill cancels itself right away when the dozer's near position is below the normal
		// MoveNear value. Otherwise it stays enabled until continue or death.
		if(MissionGlobal.Stage.Stage3D.Dozer.NearPosition < Dozer.NormalParam.MoveNear) {
			ForceCancel();
		}
	}

}

/// <summary>
/// 敵モンスターのコンボ制限スキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillComboLimit : AbstractEnemySkill {
	/// <summary>
	/// Static, so every ComboLimit instance shares it, and each one overwrites it with its
	/// SkillValue at round start. It holds 50 until the first overwrite.
	/// </summary>
	public static int MAX_COMBO_LIMIT = 50;

	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			// Set at every round start, without checking the stop flag.
			EnemySkillComboLimit.MAX_COMBO_LIMIT = this.SkillValue;
			break;
		case MissionMessage.OnDamaged:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			// Only damage messages whose payload is a MonsterPanel2D go on. Any other payload
			// returns from OnMessage at once.
			var defender = msg as MonsterPanel2D;
			if (defender == null) {
				return;
			}
			// Activation comes before the counter check, so the same damage event can already
			// trigger a counterattack.
			_CheckSkillStart();
			_CheckReturnAttack();
			break;
		// Damage to other enemies can trigger the counterattack but never activates the skill.
		case MissionMessage.OnDamagedOtherEnemy:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			_CheckReturnAttack();
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			// アイコンを元に戻す
			this.IsEnable = false;
			EnemySkillIconUtil.SetVisibleAngryIcon(false, Owner);
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}

	public override bool IsTarget(MonsterInfo mi) {
		// Returns IsEnable for every monster, whatever mi is.
		return this.IsEnable;
	}
	
	public void EndCutInAnimation() {
		EnemySkillIconUtil.SetVisibleAngryIcon(true, Owner);
	}
	
	private void _CheckSkillStart() {
		if (!this.IsEnable && !this.IsEndSkill) {
			if (this.IsEndSkill) {
				return;
			}
			this.IsEnable = true;
			this.IsEndSkill = true;
			// Cancels the player's combo skill at the moment of activation.
			MissionGlobal.Skill.Combo.ForceCancel();

			StartCutInAnimation(null, EndCutInAnimation);
		}
	}
	
	private void _CheckReturnAttack() {
		if (this.IsEnable && Owner.GetMonsterInfo().GetHP() > 0) {
			// Counterattacks only when the combo count equals the limit exactly. With a limit of
			// 50, a count of 49 or 51 does nothing and 50 makes the living owner attack the
			// monsters.
			if (MissionGlobal.Stage.GUI2D.ComboCounter.GetComboNum() == EnemySkillComboLimit.MAX_COMBO_LIMIT) {
				MissionGlobal.Attack.StartAttack(new ProcAttack(
					ProcAttack.ProcType.EnemyToMonsters,
					Owner,
					1.0f, null
					));
			}
		}
	}
}

/// <summary>
/// 敵モンスターの錯乱スキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillConfusion : AbstractEnemySkill {

	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			// Drops one confusion bomb per instance on its first unblocked round start, with the
			// bomb's Ratio set from SkillValue.
			if(this.IsEndSkill==false) {
				this.IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		}
	}
	
	public override void ForceCancel() {
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}

	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		
		// 錯乱爆弾を召喚する
		ConfusionBomb bomb = MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget( Owner, Owner.DropCoinPosition, DropObjectType.ConfusionBomb ) as ConfusionBomb;
		bomb.transform.rotation = Quaternion.Euler(0f,0f,0f);
		bomb.Ratio = this.SkillValue;
	}
}


/// <summary>
/// Holds no per-monster data: while enabled, IsTarget answers true for every monster, and RatioWeak
/// is the shared 50% ratio. EndCutInAnimation does nothing.
/// </summary>
public class EnemySkillCureCoinWeak : AbstractEnemySkill {
	public static float RatioWeak = 0.5f;	// 回復量が 50%

	public override void OnMessage( MissionMessage type, System.Object msg ) {
		switch ( type ) {
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if ( this.IsEnable == false && this.IsEndSkill == false ) {
				this.IsEnable = true;
				this.IsEndSkill = true;
				// Cancels the player's coin heal skill when this skill activates.
				MissionGlobal.Skill.CoinHeal.ForceCancel();
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			this.IsEnable = false;
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return this.IsEnable;
	}
	
	public void EndCutInAnimation() {
	}
	
}

/// <summary>
/// 敵モンスターの部位ダメージ制限スキルが有効な場合に
/// ゲージ一定以下にならない様にするクラス
/// </summary>
public class EnemySkillDamageLimit : AbstractEnemySkill
{
	/// <summary>
	/// A public ratio constant; this class itself only toggles IsEnable and the shield icon.
	/// </summary>
	public const float LimitHPRatio = 0.1f;
	
	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch ( type ) {
		case MissionMessage.OnDamaged:
		case MissionMessage.OnPoisonDamaged:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			// Activates on the first damage or poison damage. Unlike most skills here, IsEnable is
			// set after the cut-in is started.
			if(IsEndSkill == false) {
				IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
				IsEnable = true;
			}
			break;
		case MissionMessage.OnDead:
		case MissionMessage.OnContinue:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
			EnemySkillIconUtil.SetVisibleShieldIcon(false, Owner);
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}

	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		EnemySkillIconUtil.SetVisibleShieldIcon(true, Owner);
	}
}

/// <summary>
/// 敵モンスターのディレイスキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillDelay : AbstractEnemySkill {
	/// <summary>
	/// Panels whose attack turns were extended. Each entry must be reverted exactly once through
	/// ForceCancel(target), which removes it afterwards.
	/// </summary>
	public List<MonsterPanel2D> Targets = new List<MonsterPanel2D>();
	
	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch(type) {
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			if ( IsEndSkill == false && IsEnable == false ) {
				IsEndSkill = true;
				IsEnable = true;
				// Cancels the player's coin lamp skill before extending turns.
				MissionGlobal.Skill.CoinLamp.ForceCancel();
				lock(Targets) {
					var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
					for(var i = 0; i < monsterPanels.Count; i++) {
						Targets.Add(monsterPanels[i]);
						var monsterInfo = monsterPanels[i].GetMonsterInfo();
						// Adds SkillValue to both the extension record and the live turn count.
						// With SkillValue 2 and a turn of 3, the turn becomes 5 and the extension
						// 2, and the coin maximum and lamp are then resynced.
						monsterInfo.AttackTurnExtend += SkillValue;
						monsterInfo.AttackTurn += SkillValue;
						monsterPanels[i].SyncCoinMaxNum();
						monsterPanels[i].SyncCoinLamp();
					}
				}
				StartCutInAnimation( null, EndCutInAnimation );
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
			var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
			for(var i = 0; i < monsterPanels.Count; i++) {
				// Reverts each panel through the per-target overload, which skips panels not in
				// Targets. The list is then cleared.
				ForceCancel(monsterPanels[i]);
			}
			lock(Targets) {
				Targets.Clear();
			}
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
		lock(Targets) {
			if(Targets.Contains(target) == false) {
				return;
			}
			var monsterInfo = target.GetMonsterInfo();
			// Subtracts only while an extension is recorded. Turn 5 with extension 2 and
			// SkillValue 2 goes back to turn 3 and extension 0.
			if(monsterInfo.AttackTurnExtend > 0) {
				monsterInfo.AttackTurnExtend -= SkillValue;
				monsterInfo.AttackTurn -= SkillValue;
			}
			// If the turn has run out by now, the monster attacks at once and its turn is
			// refilled, so no attack is lost to the revert.
			if(monsterInfo.GetAttackTurn() <= 0) {
				AttackController.ProcAttackMonster(target);
				monsterInfo.FullAttackTurn();
			}
			target.SyncCoinMaxNum();
			MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged, null, target);
			Targets.Remove(target);
		}
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		lock(Targets) {
			for(var i = 0; i < Targets.Count; i++) {
				if(Targets[i].GetMonsterInfo() == mi) {
					return true;
				}
			}
			return false;
		}
	}
	
	public void EndCutInAnimation() {
	}
}

/// <summary>
/// 敵モンスターのリーダースキル無効化スキルが有効な場合
/// プレイヤーのリーダースキル、自身のリーダースキルを無効化する
/// </summary>
public class EnemySkillDisableLeaderSkill : AbstractEnemySkill
{
	public override void OnMessage(MissionMessage type, System.Object msg)
	{
		switch(type)
		{
		case MissionMessage.OnRoundStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(IsEnable == false && IsEndSkill == false)
			{
				IsEnable = true;
				IsEndSkill = true;
				StartCutInAnimation(null, EndCutInAnimation);
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel()
	{
		if(IsEnable)
		{
			IsEnable = false;
			// Leader skills come back only if the parent manager reports no other
			// DisableLeaderSkill still enabled.
			if(!Parent.HasEnableSkill(EnemySkillId.DisableLeaderSkill))
			{
				MissionGlobal.LeaderSkill.SetEnableLeaderSkills(true);
			}
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation()
	{
		// Leader skills are switched off only once the cut-in ends.
		MissionGlobal.LeaderSkill.SetEnableLeaderSkills(false);
	}
}

/// <summary>
/// 敵モンスターのイジェクトスキルが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillEject : AbstractEnemySkill {
	/// <summary>
	/// Panel chosen for ejection. IsTarget matches only this panel, and ForceCancel clears it only
	/// while the skill is enabled.
	/// </summary>
	private MonsterPanel2D target = null;
	
	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch(type) {
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			// Only IsEndSkill is checked, so the skill fires once. No cut-in callbacks are given;
			// the ejection happens when the attack ends successfully.
			if(IsEndSkill == false) {
				IsEndSkill = true;
				IsEnable = true;
				StartCutInAnimation( null, null );
			}
			break;
		case MissionMessage.OnAttackEndSuccess:
			if(IsEnable) {
				IsEnable = false;
				EjectMonster();
			}
			break;
		// A mirror-blocked attack cancels the skill, so nothing is ejected.
		case MissionMessage.OnAttackFailedByMirror:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;
			this.target = null;
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}

	public override bool IsTarget(MonsterInfo mi) {
		if(this.target != null && this.target.GetMonsterInfo() == mi) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gathers panels not already in the Eject state and picks one at random. Random.Range with
	/// ints excludes the upper bound, so the index runs from 0 to Count - 1. If every panel is
	/// already ejected, the method returns and target keeps its old value.
	/// </summary>
	private void EjectMonster() {
		var monsterPanels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		var monsterLiveStack = new Stack<MonsterPanel2D>();
		for(var i = 0; i < monsterPanels.Count; i++) {
			if(!monsterPanels[i].StateMachine.IsStateEnable(MonsterStateIds.Eject)) {
				monsterLiveStack.Push(monsterPanels[i]);
			}
		}
		if(monsterLiveStack.Count <= 0) {
			return;
		}
		this.target = monsterLiveStack.ToArray()[Random.Range(0, monsterLiveStack.Count)];
		monsterLiveStack.Clear();
		// Tells only the chosen panel to eject, passing the owner as the payload.
		MissionMessageProxy.SendToMonster(MissionMessage.OnEject, this.Owner, this.target);
	}
}

/// <summary>
/// 敵モンスターのスキルから各スキルインスタンスを生成し
/// 固有情報を保持するインスタンスのファクトリ
/// </summary>
public class EnemySkillFactory
{
	/// <summary>
	/// インスタンス生成
	/// </summary>
	public static AbstractEnemySkill Create(
		int skillId, 
		int skillValue, 
		int skillValueSub, 
		string skillName, 
		string skillDesc, 
		EnemyPanel2D panel, 
		int roundId
		) {
		// Several ids share one class, which tells them apart by SkillId: the five attribute ids,
		// Poison and HighPoison, and Blind and PoisonBlind. An id not listed leaves instance null,
		// and null is returned.
		AbstractEnemySkill instance = null;
		switch (skillId)
		{
		case EnemySkillId.AllLight:
		case EnemySkillId.AllFlare:
		case EnemySkillId.AllTree:
		case EnemySkillId.AllDark:
		case EnemySkillId.AllAqua:
			instance = new EnemySkillAttribute();
			break;
		case EnemySkillId.Bomber:
			instance = new EnemySkillBomber();
			break;
		case EnemySkillId.Chameleon:
			instance = new EnemySkillChameleon();
			break;
		case EnemySkillId.Confusion:
			instance = new EnemySkillConfusion();
			break;
		case EnemySkillId.Delay:
			instance = new EnemySkillDelay();
			break;
		case EnemySkillId.Eject:
			instance = new EnemySkillEject();
			break;
		case EnemySkillId.GoldThief:
			instance = new EnemySkillGoldThief();
			break;
		case EnemySkillId.NoCoin:
			instance = new EnemySkillNoCoin();
			break;
		case EnemySkillId.Poison:
		case EnemySkillId.HighPoison:
			instance = new EnemySkillPoison();
			break;
		case EnemySkillId.PowerDown:
			instance = new EnemySkillPowerDown();
			break;
		case EnemySkillId.PowerUp:
			instance = new EnemySkillPowerUp();
			break;
		case EnemySkillId.PowerUpBoth:
			instance = new EnemySkillPowerUpBoth();
			break;
		case EnemySkillId.PowerUpOnDamaged:
			instance = new EnemySkillPowerUpOnDamaged();
			break;
		case EnemySkillId.PowerZeroAttribute:
			instance = new EnemySkillPowerZeroAttribute();
			break;
		case EnemySkillId.Revive:
			instance = new EnemySkillRevive();
			break;
		case EnemySkillId.LockOnLimit:
			instance = new EnemySkillLockOnLimit();
			break;
		case EnemySkillId.SkillCancel:
			instance = new EnemySkillSkillCancel();
			break;
		case EnemySkillId.TimerBomb:
			instance = new EnemySkillTimerBomb();
			break;
		case EnemySkillId.TimerHeal:
			instance = new EnemySkillTimerHeal();
			break;
		case EnemySkillId.Sleep:
			instance = new EnemySkillSleep();
			break;
		case EnemySkillId.SmallSilver:
			instance = new EnemySkillSmallCoin();
			break;
		case EnemySkillId.CoinTowerLR:
			instance = new EnemySkillCoinTower();
			break;
		case EnemySkillId.Shuffle:
			instance = new EnemySkillShuffle();
			break;
		case EnemySkillId.PowerZeroOther:
			instance = new EnemySkillPowerZeroOther();
			break;
		case EnemySkillId.OneForAll:
			instance = new EnemySkillOneForAll();
			break;
		case EnemySkillId.AttackSpeedUp:
			instance = new EnemySkillAttackSpeedUp();
			break;
		case EnemySkillId.ShortPusher:
			instance = new EnemySkillShortPusher();
			break;
		case EnemySkillId.StopCritical:
			instance = new EnemySkillStopCritical();
			break;
		case EnemySkillId.ComboLimit:
			instance = new EnemySkillComboLimit();
			break;
		case EnemySkillId.CureCoinWeak:
			instance = new EnemySkillCureCoinWeak();
			break;
		case EnemySkillId.DisableLeaderSkill:
			instance = new EnemySkillDisableLeaderSkill();
			break;
		case EnemySkillId.GoldThiefHigh:
			instance = new EnemySkillGoldThiefHigh();
			break;
		case EnemySkillId.Blind:
		case EnemySkillId.PoisonBlind:
			instance = new EnemySkillBlind();
			break;
		case EnemySkillId.BomberHalfDeath:
			instance = new EnemySkillBomberHalfDeath();
			break;
		case EnemySkillId.PusherShake:
			instance = new EnemySkillPusherShake();
			break;
		case EnemySkillId.FallAT:
			instance = new EnemySkillFallAT();
			break;
		case EnemySkillId.LowComboBlock:
			instance = new EnemySkillLowComboBlock();
			break;
		case EnemySkillId.AttackForHeal:
			instance = new EnemySkillAttackForHeal();
			break;
		case EnemySkillId.SideAttacker:
			instance = new EnemySkillSideAttacker();
			break;
		case EnemySkillId.DamageLimit:
			instance = new EnemySkillDamageLimit();
			break;
		default:
			break;
		}
		// Copies the common parameters onto the new skill. Parent is set to the global enemy skill
		// manager, which the skills query for other enabled skills.
		if(instance != null) {
			instance.SkillId = skillId;
			instance.SkillValue = skillValue;
			instance.SkillValueSub = skillValueSub;
			instance.SkillName = skillName;
			instance.SkillDesc = skillDesc;
			instance.Owner = panel;
			instance.RoundId = roundId;
			instance.Parent = MissionGlobal.EnemySkill;
		}
		return instance;
	}
}

/// <summary>
/// 敵モンスターのチャージブローが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillFallAT : AbstractEnemySkill {
	/// <summary>
	/// Counts attack starts since activation; it lowers the owner's next attack-turn maximum step
	/// by step.
	/// </summary>
	private int AttackNum;

	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch(type) {
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			if ( IsEndSkill == false && IsEnable == false ) {
				IsEnable = true;
				IsEndSkill = true;
				StartCutInAnimation( null, EndCutInAnimation );
			}
			
			// Also runs on the activating attack, so the count is already 1 the first time.
			// NextAttackTurnMax is GetAttackTurnMax() minus the count, with a floor of 5. If
			// GetAttackTurnMax() returns 8, the count 1 gives 7, and the count 4 gives 4, which is
			// raised to 5.
			if (IsEnable) {
				AttackNum++;
				var enemyMonster = Owner.GetMonsterInfo() as EnemyMonsterInfo;
				enemyMonster.NextAttackTurnMax = enemyMonster.GetAttackTurnMax()-AttackNum;
				if (enemyMonster.NextAttackTurnMax<5) enemyMonster.NextAttackTurnMax=5;
			}
			break;
		case MissionMessage.OnContinue:
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		if(IsEnable) {
			IsEnable = false;

			// Resets the count and sets NextAttackTurnMax to 0 so a later activation starts fresh.
			this.AttackNum = 0;
			var enemyMonster = Owner.GetMonsterInfo() as EnemyMonsterInfo;
			enemyMonster.NextAttackTurnMax = 0;
			EnemySkillIconUtil.SetVisibleATDownIcon(false, Owner);
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
	
	public void EndCutInAnimation() {
		EnemySkillIconUtil.SetVisibleATDownIcon(true, Owner);
	}
}

/// <summary>
/// 敵モンスターのゴールドシーフが有効な場合、そのスキル情報を保持するクラス
/// </summary>
public class EnemySkillGoldThief : AbstractEnemyThiefSkill {

	/// <summary>
	/// Activates on an attack start while coins are held. The first successful hit takes every
	/// coin, and the next successful hit while still enabled makes the enemy escape with them.
	/// Death returns the coins through ForceCancel.
	/// </summary>
	public override void OnMessage(MissionMessage type, System.Object msg) {
		switch(type) {
		case MissionMessage.OnAttackStart:
			if (MissionGlobal.Skill.State.IsStopEnemySkill())
				break;
			if(Owner.GetMonsterInfo().GetHP() <= 0)
				break;
			if(IsEndSkill == false && IsEnable == false && CoinCount > 0) {
				IsEnable = true;
				StartCutInAnimation( null, null );
			}
			break;
		case MissionMessage.OnAttackEndSuccess:
			if(IsEnable) {
				if(ThiefCoin <= 0) {
					// If the counter has emptied by the time the hit lands, the skill disables
					// without ending, so it can try again on a later attack.
					if (CoinCount == 0)
					{
						IsEnable = false;
						break;
					}

					// Moves the whole counter into ThiefCoin, zeroes it on screen and shows the
					// stolen amount on the owner's icon.
					IsEndSkill = true;
					ThiefCoin = CoinCount;
					CoinCount = 0;
					MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterTextWithCountAnimation(CoinCount);
					Owner.SkillIcons.GoldThiefText.Text = ThiefCoin.ToString();
					Owner.SkillIcons.SetVisible("GoldThief", true);
				} else {
					// The second successful hit clears the icon and starts an EnemyEscape proc
					// with the owner as defender.
					IsEnable = false;
					ThiefCoin = 0;
					Owner.SkillIcons.GoldThiefText.Text = string.Empty;
					Owner.SkillIcons.SetVisible("GoldThief", false);
					ProcAttack proc = new ProcAttack();
					proc.Type = ProcAttack.ProcType.EnemyEscape;
					proc.Defenser = Owner;
					MissionGlobal.Attack.StartAttack(proc);
				}
			}
			break;
		case MissionMessage.OnAttackFailedByMirror:
			// A mirror block before anything was stolen ends the skill for good.
			if(IsEnable && ThiefCoin <= 0) {
				IsEndSkill = true;
				IsEnable = false;
			}
			break;
		// Only death cancels here; OnContinue is not handled.
		case MissionMessage.OnDead:
			ForceCancel();
			break;
		}
	}
	
	public override void ForceCancel() {
		// Refunds only while coins are held: ThiefCoin goes back into CoinCount, the counter
		// animates, and SkillValue coins of CoinDropType drop under the owner. When enabled with
		// nothing stolen, nothing changes and IsEnable stays true.
		if(IsEnable && ThiefCoin > 0) {
			IsEnable = false;
			CoinCount += ThiefCoin;
			ThiefCoin = 0;
			MissionGlobal.Stage.GUI2D.GoldCoinCounter.SetCounterTextWithCountAnimation(CoinCount);
			Owner.SkillIcons.GoldThiefText.Text = string.Empty;
			DropObjectType type = this.CoinDropType;
			for(int i = 0; i < SkillValue; i++) {
				MissionGlobal.Stage.Stage3D.DropObjectPool.DropCoinUnderTarget( Owner, Owner.DropCoinPosition, type );
			}
			Owner.SkillIcons.SetVisible("GoldThief", false);
		}
	}
	
	public override void ForceCancel(MonsterPanel2D target) {
	}
	
	public override bool IsTarget(MonsterInfo mi) {
		return false;
	}
}
