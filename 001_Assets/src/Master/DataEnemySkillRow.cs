public class DataEnemySkillRow
{
	public int	id;
	public string	name;
	public string	info_text;

	public DataEnemySkillRow(
				int	id				,
				string	name			,
				string	info_text		,
				int	interval		,
				int	priority
		)
	{
		this.id				= id;
		this.name			= name;
		this.info_text		= info_text;
	}
}
