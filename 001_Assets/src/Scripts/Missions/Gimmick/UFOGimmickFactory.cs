/*
 * Creates UFO gimmicks from a message or from test values, and attaches the guest monster with id
 * LuckyDaemonMonsterId as the skill caster.
 */
using System;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class UFOGimmickFactory
{
	public UFOGimmickFactory()
	{
	}

	public static AbstractGimmick TestCreate(int gimmickId, int animation, int hp)
	{
		UFOGimmick g = new UFOGimmick();
		// The test caster is taken from the third monster panel.
		g.LuckyDaemon = MissionGlobal.Stage.GUI2D.MonsterPanels[2].GetMonsterInfo();
		g.HPMax = hp;
		g.ResetHP();

		g.Params.Add(new UFOGimmickParam(1, animation, 171, 2));
		g.Params.Add(new UFOGimmickParam(2, animation, 171, 2));
		g.Params.Add(new UFOGimmickParam(3, animation, 171, 2));
		g.Params.Add(new UFOGimmickParam(4, animation, 171, 2));
		g.Params.Add(new UFOGimmickParam(5, animation, 171, 2));
		return g;
	}

	public static AbstractGimmick Create(MessageGimmickInfo g)
	{
		// Value[0] is HPMax. After it come groups of four per appearance: round, animation id,
		// skill id and skill level. Fewer than five values cannot hold a complete group, so null
		// is returned.
		if (g == null || g.Value == null || g.Value.Count < 5)
			return null;

		UFOGimmick gimmick = new UFOGimmick();
		gimmick.HPMax = g.Value[0];
		gimmick.ResetHP();

		int i = 1;
		for (; i < g.Value.Count; i += 4) {
			// A trailing incomplete group is dropped here; for example, 7 values give one entry
			// and ignore the last two.
			if (i + 3 >= g.Value.Count)
				break;

			UFOGimmickParam p = new UFOGimmickParam(g.Value[i], g.Value[i + 1], g.Value[i + 2], g.Value[i + 3]);
			gimmick.Params.Add(p);
		}

		// Lucky Daemon
		System.Collections.Generic.List<MonsterInfo> gms = MissionGlobal.Mission.MissionInfo.GuestMonsterList;

		i = 0;
		for (; i < gms.Count; i++) {
			// If no guest monster matches, LuckyDaemon stays null and a broken UFO grants no
			// skill.
			if (gms[i].GetMaster().Id == UFOGimmick.LuckyDaemonMonsterId) {
				gimmick.LuckyDaemon = gms[i];
				break;
			}
		}

		return gimmick;
	}
}
