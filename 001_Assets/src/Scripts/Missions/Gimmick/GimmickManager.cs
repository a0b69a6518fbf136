/*
 * Holds the active gimmicks and passes mission messages and pause changes to each of them in list
 * order. Registration ignores null and any gimmick whose GimmickId is already present, so the list
 * keeps at most one gimmick per id.
 */
using System.Collections.Generic;

public class GimmickManager: MessageListener
{
	public List<AbstractGimmick> gimmicks = new List<AbstractGimmick>();

	public GimmickManager()
	{
	}

	public void RegistGimmick(AbstractGimmick g)
	{
		if (g == null)
			return;

		if (this.checkDuplicate(g.GimmickId))
			return;

		this.gimmicks.Add(g);
	}

	public void RegistTest(AbstractGimmick g)
	{
		if (g == null)
			return;

		if (this.checkDuplicate(g.GimmickId))
			return;

		// A test gimmick gets OnRoundStart directly on registration instead of from a round-start
		// broadcast.
		g.OnMessage(MissionMessage.OnRoundStart, null);

		this.gimmicks.Add(g);
	}

	public void OnMessage(MissionMessage type, object msg)
	{
		for (int i = 0; i < this.gimmicks.Count; i++) {
			this.gimmicks[i].OnMessage(type, msg);
		}
	}

	public void SetPause(bool pause)
	{
		for (int i = 0; i < this.gimmicks.Count; i++) {
			this.gimmicks[i].SetPause(pause);
		}
	}


	private bool checkDuplicate(int gid)
	{
		for (int i = 0; i < this.gimmicks.Count; i++) {
			if (this.gimmicks[i].GimmickId == gid)
				return true;
		}
		return false;
	}
}
