/*
 * Confusion status for an enemy, with state id 3. A confusion bomb message sets the owner's
 * ConfusionRatio from the bomb and shows the icon and effect, unless the owner is already confused
 * or dead. Wakeup clears the ratio and the icon when an update finds the owner's HP at zero or
 * below, or when the round ends.
 */
using UnityEngine;


public class EnemyStateConfusion : AbstractMonsterState<EnemyPanel2D>
{
	public EnemyStateConfusion(EnemyPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = 3;
	}
	// 効果は個別で異なるため、送られたメッセージそのものを参照する
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
			case MissionMessage.OnDropConfusionBomb:
				{
					// A second bomb during confusion is ignored, so the first ratio stays.
					if (this.IsEnable) { return; }
					if (Owner.GetMonsterInfo().Hp <= 0) { return; }
					ConfusionBomb cb = msg as ConfusionBomb;
					if (cb == null) { return; }
					IsEnable = true;
					Owner.ConfusionRatio = cb.Ratio;
					Owner.SkillIcons.SetVisible("Confusion", true);
					MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(Owner.GetCenterPosition(), EffectObjectType.ConfusionDamage01);
				}
				break;
			case MissionMessage.OnUpdate:
				if (!this.IsEnable) { return; }
				if (Owner.GetMonsterInfo().Hp <= 0)
				{
					this.Wakeup();
					return;
				}
				break;
			case MissionMessage.OnRoundEnd:
				if (this.IsEnable)
				{
					this.Wakeup();
				}
				break;
		}
	}

	private void Wakeup()
	{
		this.IsEnable = false;
		Owner.ConfusionRatio = 0;
		Owner.SkillIcons.SetVisible("Confusion", false);
	}
}
