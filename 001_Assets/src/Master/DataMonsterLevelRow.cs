public class DataMonsterLevelRow
{
	public int	targer_rarity;
	public int	grow_type;
	public int	level;
	public int	add_exp;

	public DataMonsterLevelRow(
				int	target_rarity	,
				int	grow_type		,
				int	level			,
				int	full_exp		,
				int	add_exp
		)
	{
		this.targer_rarity	= target_rarity;
		this.grow_type		= grow_type;
		this.level			= level;
		this.add_exp		= add_exp;
	}
}
