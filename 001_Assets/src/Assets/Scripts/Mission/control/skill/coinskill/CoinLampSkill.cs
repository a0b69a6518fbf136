/*
 * Shortens monsters' attack turn count by one while a quick buff is active, either for the owner
 * alone (213) or for every panel (214 and 1002). On the game loop, each queued activation cancels
 * the enemy Delay skill, registers the buff and calls SyncQuickSkill, which applies or removes the
 * shortening on every panel. With nothing queued, the team-wide timer counts down while it has
 * time, otherwise the per-monster one does. A sync follows when team time runs out or the
 * per-monster countdown returns a positive value. AttackTurnExtend on each MonsterInfo marks
 * whether the shortening is applied, so repeated syncs do not stack it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// 攻撃ターン短縮系.
public class CoinLampSkill : AbstractSkillController
{
	Queue<MonsterSkillInfo> queues = new Queue<MonsterSkillInfo>();
	
	// クイックシューズ.
	SkillTimeChecker timeQuick = new SkillTimeChecker();
	
	// クイックシューズ全体.
	SkillTimeChecker timeQuickAll = new SkillTimeChecker();
	
	// スキルを持っているかどうか
	public override bool HasSkill(MonsterSkillInfo skillInfo)
	{
		switch (skillInfo.GetId())
		{
			case 213: return true;	// クイックシューズ.
			case 214: return true;	// クイックシューズ全体.
			case 1002: return true;	// クイックシューズ全体(クエスト専用)
		}
		return false;
	}

	// スキルの初期化.
	public override void InitSkill()
	{
		;
	}

	// スキル発動.
	// ターン開始時に、モンスターのパネルごとに呼ばれます.
	// targetは、SkillConverter.Activeを参照
	public override void StartSkill(MonsterSkillInfo skillInfo)
	{
		lock(queues)
			queues.Enqueue(skillInfo);
	}

	// 演算.
	// gameloop中呼ばれます.
	public override void UpdateSequence()
	{
		if (queues.Count > 0)
		{
			lock (queues)
			{
				while (queues.Count > 0)
				{
					var info = queues.Dequeue();
					switch (info.GetId())
					{
						case 213:	// クイックシューズ.
							// 遅延を打ち消す.
							MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.Delay,
							         MissionGlobal.Stage.GUI2D.GetMonsterPanel(info.GetOwner()));
							MergeSkill(info,timeQuick);
							SyncQuickSkill();
							break;
						
						case 214: // 固定時間クイックシューズ
						case 1002:
							// 遅延を打ち消す.
							MissionGlobal.EnemySkill.ForceCancel(EnemySkillId.Delay);
							AddSkillAndEffectAll(info,timeQuickAll);
							SyncQuickSkill();
							break;
					}
				}
			}
		}
		else
		{
			// The per-monster timer is not counted down while team-wide time remains.
			if (timeQuickAll.GetRemainingTime() > 0f)
			{
				timeQuickAll.MinusTimeAndClear(Time.deltaTime);
				if(timeQuickAll.GetRemainingTime() <= 0f)
				{
					SyncQuickSkill();
				}
			}
			else if (timeQuick.MinusTimeParallelAndClear(Time.deltaTime) > 0)
			{
				SyncQuickSkill();
			}
		}
	}

	// スキルを強制解除.
	public override void ForceCancel()
	{
		timeQuick.ClearAndSetAllZeroTime();
		timeQuickAll.ClearAndSetAllZeroTime();
		SyncQuickSkill();
	}

	// モンスターのスキルを強制解除.
	public override void ForceCancelByOwner(MonsterInfo mi)
	{
		timeQuick.AllCancelByOwner(mi);
		timeQuickAll.AllCancelByOwner(mi);
		SyncQuickSkill();
	}
	
	void MergeSkill(MonsterSkillInfo s,SkillTimeChecker time)
	{
		var old = time.MergeTime(s);
		if(old != s)
		{
			AddActiveSkill(old,s.GetOwner());
		}
		PutBuildUpEffect2Monster(s.GetOwner());
	}
	
	void AddSkillAndEffectAll(MonsterSkillInfo s, SkillTimeChecker time)
	{
		time.Add(s);
		PutBuildUpEffect2MonsterAll();
	}

	void SyncQuickSkill()
	{
		List<MonsterPanel2D> panels = MissionGlobal.Stage.GUI2D.MonsterPanels;
		// With team time left every panel is enabled; otherwise a panel is enabled only if its
		// monster owns a per-monster entry.
		if (timeQuickAll.GetRemainingTime() > 0f)
		{
			for (int i = 0; i < panels.Count; i++)
			{
				_SyncQuickAttackTurn(panels[i], true);
			}
		}
		else
		{
			for (int i = 0; i < panels.Count; i++)
			{
				MonsterInfo mi = panels[i].GetMonsterInfo();
				_SyncQuickAttackTurn(panels[i], timeQuick.ContainOwner(mi));
			}
		}
	}

	void _SyncQuickAttackTurn(MonsterPanel2D panel, bool enable)
	{
		// A positive AttackTurnExtend comes from another effect. Such monsters return before
		// anything happens, so the quick buff is neither applied nor removed on them.
		MonsterInfo info = panel.GetMonsterInfo();
		
		//ディフェンダーが元々持っているターン減らし効果は一緒に働かない
		if(info.AttackTurnExtend > 0)
			return;
		
		if (enable)
		{
			// The turn is reduced only when the mark moves from 0, and only if the maximum is
			// above 1. The mark is then set to -1 either way.
			if (info.AttackTurnExtend == 0 && info.GetAttackTurnMax() > 1)
			{
				info.MinusAtackTurn(1);
			}
			info.AttackTurnExtend = -1;
		}
		else
		{
			// One turn is given back only when the mark is -1, and then the mark is cleared.
			if (info.AttackTurnExtend < 0)
			{
				info.AttackTurn++;
			}
			info.AttackTurnExtend = 0;
		}
		// If the change leaves the turn count at zero or below, the monster attacks at once and
		// its count is refilled.
		if (info.GetAttackTurn() <= 0)
		{
			AttackController.ProcAttackMonster(panel);
			info.FullAttackTurn();
		}
		// After every change the panel's coin maximum is resynced and the monster is told its
		// status changed.
		panel.SyncCoinMaxNum();
		MissionMessageProxy.SendToMonster(MissionMessage.OnStatusChanged,null,panel);
	}

	// スキル持続中かどうか
	public override bool IsEnableEffect(MonsterInfo mi)
	{
		// 持続中の効果の場合、trueを返します
		if (timeQuick.ContainOwner(mi)) return true;
		if (timeQuickAll.Count > 0) return true;
		return false;
	}
}
