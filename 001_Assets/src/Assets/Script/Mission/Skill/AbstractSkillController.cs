/*
 * Base class for the skill controllers. Subclasses say which skill ids they handle, accept a
 * started skill, advance it every frame, and answer whether its effect should show for a monster;
 * external code can also force-cancel them. The tap interrupt, the tapable-effect check and
 * message handling have default implementations that do nothing or return false. The protected
 * helpers look up panels through MissionGlobal.Stage.GUI2D and place build-up or enemy-hit effects
 * on them, or show the cancellation notice.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public abstract class AbstractSkillController : MessageListener
{	
	/// <summary>
	/// スキルを保持しているならtrue
	/// </summary>
	public abstract bool HasSkill(MonsterSkillInfo skillInfo);
	
	/// <summary>
	/// 初期化するときのイベント
	/// </summary>
	public abstract void InitSkill();

	/// <summary>
	/// スキル開始時のイベント
	/// </summary>
	public abstract void StartSkill(MonsterSkillInfo skillInfo);

	/// <summary>
	/// 毎フレームのイベント
	/// </summary>
	public abstract void UpdateSequence();
	
	/// <summary>
	/// ターンの切り替わりでスキルのエフェクトを消すかどうか
	/// </summary>
	public virtual bool IsEnableTapableEffect (MonsterInfo mi) { return false;}
	/// <summary>
	/// スキルアタックなどでスキルのエフェクトを消すかどうか
	/// </summary>
	public abstract bool IsEnableEffect       (MonsterInfo mi);

	/// <summary>
	/// 戦闘フェイズなどで外的からスキルを強制的にキャンセルさせたい時に呼び出される
	/// </summary>
	public abstract void ForceCancel();

	/// <summary>
	/// 戦闘フェイズなどで外的からスキルを強制的にキャンセルさせたい時に呼び出される
	/// </summary>
	/// <param name="mi">指定したモンスターのスキルのみキャンセルする</param>
	public abstract void ForceCancelByOwner(MonsterInfo mi);

	/// <summary>
	/// コマンド入力直後に呼び出される
	/// </summary>
	/// <param name="panel">使おうとしているパネル</param>
	public virtual bool InterruptOnTapMonsterPanelEvent(MonsterPanel2D panel){ return false;}

	/// <summary>
	/// The default ignores all messages; subclasses override this to react to them.
	/// </summary>
	public virtual void OnMessage(MissionMessage type, object msg){ }

	protected void AddActiveSkill(MonsterSkillInfo s, MonsterInfo mi)
	{
		var panel = MissionGlobal.Stage.GUI2D.GetMonsterPanel(mi);
		// A monster without a panel is skipped silently.
		if (panel != null)
		{
			panel.AddActiveSkill(s);
		}
	}
	
	protected void PutBuildUpEffect2Monster(MonsterInfo mi)
	{
		var panel = MissionGlobal.Stage.GUI2D.GetMonsterPanel(mi);
		if (panel != null)
		{
			PutBuildUpEffect(panel);
		}	
	}

	protected void PutBuildUpEffect2MonsterAll()
	{
		var panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < panels.Count; i++)
		{
			PutBuildUpEffect(panels[i]);
		}	
	}

	protected void PutBuildUpEffect2MonsterAllAttribute(int attribute)
	{
		var panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		for (int i = 0; i < panels.Count; i++)
		{
			// The comparison uses the attribute after skills, so a monster whose attribute has
			// been changed by a skill is matched by its new attribute.
			if (AttackLogic.GetAttributeAfterSkills(panels[i].GetMonsterInfo()) == attribute)
			{
				PutBuildUpEffect(panels[i]);	
			}
		}	
	}

	protected void PutBuildUpEffect(MonsterPanel2D panel)
	{
		MissionGlobal.Stage.GUI2D.EffectObjectPool
			.PutEffect(panel.transform.position, MissionGlobal.Stage.GUI2D.EffectObjectPool.effectSkillBuildUp);
	}

	protected void AddEffectSkillEnemyAll(MonsterSkillInfo s)
	{
		MissionGlobal.Stage.GUI2D.EnemySkillAllEffect.AddEffectSkill(s);
	}

	protected void PutEnemySkillEffectAll()
	{
		var enemies = MissionGlobal.Stage.GUI2D.EnemyPanels;
		for (int i = 0; i < enemies.Count; i++)
		{
			var mi = enemies[i].GetMonsterInfo();
			// Enemies with zero or negative HP get no effect.
			if (mi.GetHP() <= 0) continue;

			MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(
				enemies[i].GetCenterPosition(), MissionGlobal.Stage.GUI2D.EffectObjectPool.effectSkillEnemyAttacked);
		}
	}

	protected void ShowCancelSkillInfomation(string skillName)
	{
		// The localized template receives the skill name as its format argument, and the same name
		// is used as the frame title.
		MissionGlobal.Stage.GUI2D.InformationPanel.ShowCommonFrame(skillName,
			string.Format(StaticMessage.GetMessage("$_MISSION_SKILL_CANCEL"), skillName), 22, true);
	}
}
