/*
 * Poison status for an enemy, with state id 1. Either poison bomb message, reaching a living owner
 * that is not yet poisoned, starts the poison with the bomb's interval and damage and DefaultLimit
 * ticks. Each OnUpdate adds frame time and, once the interval is passed, sends an EnemyPoison
 * attack with the owner as both attacker and defender. The poison ends when the ticks run out,
 * when the owner's HP reaches zero, or when the round ends.
 */
using UnityEngine;


public class EnemyStatePoison : AbstractMonsterState<EnemyPanel2D>
{
	public const int DefaultLimit = 5;
	private int damage = 0;
	private float timer;
	private int limit;
	/// <summary>
	/// Seconds between poison ticks, replaced by the bomb's Range when poison starts.
	/// </summary>
	private float range = 5f;
	public EnemyStatePoison(EnemyPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = 1;
	}
    public override void OnMessage(MissionMessage type, object msg)
    {
        switch (type)
        {
            case MissionMessage.OnDropPoisonBomb:
                {
                    if (this.IsEnable) { return; }
                    if (Owner.GetMonsterInfo().Hp <= 0) { return; }
                    PoisonBomb pb = msg as PoisonBomb;
                    if (pb == null) { return; }
                    StartPoison(pb.Range, pb.Damage);
                }
                break;

            case MissionMessage.OnDropPoisonBombBig:
                {
                    if (this.IsEnable) { return; }
                    if (Owner.GetMonsterInfo().Hp <= 0) { return; }
                    PoisonBombBig pb = msg as PoisonBombBig;
                    if (pb == null) { return; }
                    StartPoison(pb.Range, pb.Damage);
                }
                break;
            case MissionMessage.OnUpdate:
                //ダメージカウント
                if (!this.IsEnable) { return; }
                // Example: with range 5 and damage 10, an attack of 10 goes out just after 5, 10,
                // 15, 20 and 25 s, and the next update finds limit at 0 and ends the poison.
                if (Owner.GetMonsterInfo().Hp <= 0 || limit == 0)
                {
                    this.IsEnable = false;
                    Owner.SkillIcons.SetVisible("Poison", false);
                    return;
                }

                timer += Time.deltaTime;
                if (timer > range)
                {
                    // timer is set to zero rather than reduced by range, so leftover frame time is
                    // dropped.
                    timer = 0f;
                    limit--;
                    // 攻撃パラメータを作って攻撃
                    ProcAttack attack = new ProcAttack();
                    attack.Type = ProcAttack.ProcType.EnemyPoison;
                    attack.DamagePoint = damage;
                    attack.Attacker = this.Owner;
                    attack.Defenser = this.Owner;
                    MissionGlobal.Attack.StartAttack(attack);
                }
                break;
            case MissionMessage.OnRoundEnd:
                if (this.IsEnable)
                {
                    this.IsEnable = false;
                    Owner.SkillIcons.SetVisible("Poison", false);
                }
                break;
        }
    }

    private void StartPoison(float r, int d)
    {
        IsEnable = true;
        range = r;
        damage = d;
        limit = DefaultLimit;
        Owner.SkillIcons.SetVisible("Poison", true);
        MissionGlobal.Stage.GUI2D.EffectObjectPool.PutEffect(Owner.GetCenterPosition(), EffectObjectType.PoisonDamage01);
    }
}
