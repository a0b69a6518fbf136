public class DataEvolutionRow
{
	public int	base_monster_id;
	public int	need_level;
	public int	evolution_monster_id;
	public int	material_monster_id_0;
	public int	material_monster_need_level_0;
	public int	material_monster_id_1;
	public int	material_monster_need_level_1;
	public int	material_monster_id_2;
	public int	material_monster_need_level_2;
	public int	material_monster_id_3;
	public int	material_monster_need_level_3;
	public int	material_monster_id_4;
	public int	material_monster_need_level_4;
	public int	bonus_monster_id_0;
	public int	bonus_monster_id_1;
	public int	bonus_monster_id_2;
	public int	bonus_monster_id_3;

	public DataEvolutionRow(
				int	base_monster_id					,
				int	need_level						,
				int	evolution_monster_id			,
				int	material_monster_id_0			,
				int	material_monster_need_level_0	,
				int	material_monster_id_1			,
				int	material_monster_need_level_1	,
				int	material_monster_id_2			,
				int	material_monster_need_level_2	,
				int	material_monster_id_3			,
				int	material_monster_need_level_3	,
				int	material_monster_id_4			,
				int	material_monster_need_level_4	,
				int	bonus_monster_id_0				,
				int	bonus_rate_0					,
				int	bonus_monster_id_1				,
				int	bonus_rate_1					,
				int	bonus_monster_id_2				,
				int	bonus_rate_2					,
				int	bonus_monster_id_3				,
				int	bonus_rate_3
		)
	{
		this.base_monster_id				= base_monster_id;
		this.need_level						= need_level;
		this.evolution_monster_id			= evolution_monster_id;
		this.material_monster_id_0			= material_monster_id_0;
		this.material_monster_need_level_0	= material_monster_need_level_0;
		this.material_monster_id_1			= material_monster_id_1;
		this.material_monster_need_level_1	= material_monster_need_level_1;
		this.material_monster_id_2			= material_monster_id_2;
		this.material_monster_need_level_2	= material_monster_need_level_2;
		this.material_monster_id_3			= material_monster_id_3;
		this.material_monster_need_level_3	= material_monster_need_level_3;
		this.material_monster_id_4			= material_monster_id_4;
		this.material_monster_need_level_4	= material_monster_need_level_4;
		this.bonus_monster_id_0				= bonus_monster_id_0;
		this.bonus_monster_id_1				= bonus_monster_id_1;
		this.bonus_monster_id_2				= bonus_monster_id_2;
		this.bonus_monster_id_3				= bonus_monster_id_3;
	}
}
