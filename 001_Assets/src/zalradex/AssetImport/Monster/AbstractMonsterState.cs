/*
 * Base class for one status state of an owner, keyed by StateId and reacting to mission messages.
 */
using UnityEngine;

public abstract class AbstractMonsterState<OwnerType>
{
	public OwnerType Owner;
	public int StateId;
	public bool IsEnable = false;
	public abstract void OnMessage(MissionMessage type, object msg);
}
