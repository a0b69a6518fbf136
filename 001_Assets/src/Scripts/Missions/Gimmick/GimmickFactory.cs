/*
 * Maps a gimmick type number to its factory: 1 builds a UFO, 2 a countdown bomb and 3 a random
 * bomb. A null message or any other type gives null.
 */
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class GimmickFactory
{
	public GimmickFactory()
	{
	}

	public static AbstractGimmick Create(MessageGimmickInfo g)
	{
		if (g == null)
			return null;

		switch (g.GimmickType) {
		case 1:
			return UFOGimmickFactory.Create(g);

		case 2:
			return CountDownBombGimmickFactory.Create(g);

		case 3:
			return RandomBombGimmickFactory.Create(g);
		}
		return null;
	}

	public static AbstractGimmick TestCreate(int gimmickId, int value1, int value2, int value3, int value4, int value5)
	{
		// Each factory gets only as many test values as it takes: two for the UFO, four for the
		// countdown bomb and one for the random bomb.
		switch (gimmickId) {
		case 1:
			return UFOGimmickFactory.TestCreate(gimmickId, value1, value2);

		case 2:
			return CountDownBombGimmickFactory.TestCreate(gimmickId, value1, value2, value3, value4);

		case 3:
			return RandomBombGimmickFactory.TestCreate(gimmickId, value1);
		}
		return null;
	}
}
