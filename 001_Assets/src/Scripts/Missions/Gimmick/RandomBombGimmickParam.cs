/// <summary>
/// Holds one bomb choice: its type number and the two values passed to that type's drop.
/// </summary>
public class RandomBombGimmickParam
{
	public int BombType;
	public int BombValue;
	public int BombValueSub;

	public RandomBombGimmickParam(int type, int value, int valueSub)
	{
		BombType = type;
		BombValue = value;
		BombValueSub = valueSub;
	}
}
