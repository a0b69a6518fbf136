/// <summary>
/// 属性(DataMonsterRow.attribute). 1:火 2:水 3:木 4:光 5:闇 6:無(MonsterViewName の並び).
/// </summary>
public class AttributeType
{
	public enum Type
	{
		MIN = 1,
		MAX = 6,
	}
}
