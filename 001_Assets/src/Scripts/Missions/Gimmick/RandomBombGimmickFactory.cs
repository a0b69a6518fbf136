/*
 * Builds random bomb gimmicks from a message or from a fixed test list.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class RandomBombGimmickFactory
{
	public RandomBombGimmickFactory()
	{
	}

	public static AbstractGimmick TestCreate(int gimmickId, int count)
	{
		RandomBombGimmick g = new RandomBombGimmick();
		g.MaxCount = count;
		g.Count = g.MaxCount;

		// The test entries cover bomb types 1 to 6.
		g.Params.Add(new RandomBombGimmickParam(1, 50, 0));
		g.Params.Add(new RandomBombGimmickParam(6, 0, 0));
		g.Params.Add(new RandomBombGimmickParam(4, 50, 0));
		g.Params.Add(new RandomBombGimmickParam(2, 3, 5));
		g.Params.Add(new RandomBombGimmickParam(3, 50, 5));
		g.Params.Add(new RandomBombGimmickParam(5, 0, 30));

		return null;
	}

	public static AbstractGimmick Create(MessageGimmickInfo g)
	{
		// Value[0] is the count between bombs. It is followed by groups of three, read as type,
		// sub value and main value. The constructor takes type, value, sub in that order, so index
		// i+2 becomes BombValue.
		if (g == null || g.Value.Count < 4)
			return null;

		RandomBombGimmick gimmick = new RandomBombGimmick();
		gimmick.MaxCount = g.Value[0];
		gimmick.Count = gimmick.MaxCount;

		for (int i = 1; i < g.Value.Count; i += 3) {
			gimmick.Params.Add(new RandomBombGimmickParam(g.Value[i], g.Value[i + 2], g.Value[i + 1]));
		}
		return gimmick;
	}
}
