/*
 * Icon-sync state with id 0; it never sets IsEnable and refreshes the owner's attack-turn label on
 * every OnUpdate.
 */
using UnityEngine;


public class EnemyStateSyncIcons : AbstractMonsterState<EnemyPanel2D>
{
	public EnemyStateSyncIcons(EnemyPanel2D owner)
	{
		this.Owner = owner;
		this.StateId = 0;
	}
	public override void OnMessage(MissionMessage type, object msg)
	{
		switch (type)
		{
			case MissionMessage.OnUpdate:
				Owner.UpdateAttackTurn();
				break;
		}
	}
}
