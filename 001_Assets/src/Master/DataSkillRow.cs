public class DataSkillRow
{
	public int	id;
	public string	name_ja;
	public int	rank;
	public string	info_text;
	public string	info_mission;
	public int	exec_time;
	public int	effect;
	public int	levelup;
	public int	levelup_target;

	public DataSkillRow(
				int	id				,
				string	name_ja			,
				int	rank			,
				string	info_text		,
				string	info_mission	,
				int	exec_time		,
				int	effect			,
				int	levelup			,
				int	levelup_target
		)
	{
		this.id				= id;
		this.name_ja		= name_ja;
		this.rank			= rank;
		this.info_text		= info_text;
		this.info_mission	= info_mission;
		this.exec_time		= exec_time;
		this.effect			= effect;
		this.levelup		= levelup;
		this.levelup_target	= levelup_target;
	}
}
