public class DataGrowthRow
{
	public int	target_rarity;
	public int	grow_type;
	public int	level;
	public int	grow_num;

	public DataGrowthRow(
				int	target_rarity	,
				int	grow_type		,
				int	level			,
				int	full_exp		,
				int	grow_num
		)
	{
		this.target_rarity	= target_rarity;
		this.grow_type		= grow_type;
		this.level			= level;
		this.grow_num		= grow_num;
	}
}
