public class DataLeaderSkillRow
{
	public int	id;
	public string	name;
	public string	info_text;
	public string	info_mission;
	public int	effect;

	public DataLeaderSkillRow(
				int	id				,
				string	name			,
				string	info_text		,
				string	info_mission	,
				int	effect
		)
	{
		this.id				= id;
		this.name			= name;
		this.info_text		= info_text;
		this.info_mission	= info_mission;
		this.effect			= effect;
	}
}
