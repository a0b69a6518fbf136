/*
 * Registers the enemy's poison, sleep, confusion and icon-sync states, which receive each message
 * in that order.
 */
using UnityEngine;

public class EnemyStateMachine : AbstractMonsterStateMachine<EnemyPanel2D>
{
	public EnemyStateMachine(EnemyPanel2D owner)
	{
		States.Add(new EnemyStatePoison(owner));
		States.Add(new EnemyStateSleep(owner));
		States.Add(new EnemyStateConfusion(owner));
		States.Add(new EnemyStateSyncIcons(owner));
	}
}
