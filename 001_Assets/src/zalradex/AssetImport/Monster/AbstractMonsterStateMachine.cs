/*
 * Holds the list of states for one owner and broadcasts each mission message to all of them in
 * list order.
 */
using UnityEngine;
using System.Collections.Generic;

public class AbstractMonsterStateMachine<OwnerType> : MessageListener
{
	public List<AbstractMonsterState<OwnerType>> States = new List<AbstractMonsterState<OwnerType>>();

	/// <summary>
	/// Returns IsEnable of the first state with this id, or false when no state matches.
	/// </summary>
	public bool IsStateEnable(int StateId)
	{
		for (int i = 0; i < States.Count; i++)
		{
			if (States[i].StateId == StateId)
			{
				return States[i].IsEnable;
			}
		}
		return false;
	}
	public void OnMessage(MissionMessage type, object msg)
	{
		for (int i = 0; i < States.Count; i++)
		{
			States[i].OnMessage(type, msg);
		}
	}

}
