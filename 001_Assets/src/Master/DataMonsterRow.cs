/// <summary>
/// One row of the monster master table. Display names are not stored here; they are built from the
/// id as message keys.
/// </summary>
public class DataMonsterRow
{
		public int	id;					// 도감 ID
		public string	name_ja;				// 명칭(일본)
		public string	name_skillball;				// 명칭(스킬 볼)
		public int	book_id;
		public int	rarity;
		public int	attribute;				// 몬스터 타입
		public int	assortment;				// 구분
		public int	cost;
		public int	grow_type;
		public int	first_hp;				// 성장 계수 파라미터
		public int	first_attack;				// 성장 계수 파라미터
		public int	last_hp;				// 성장 계수 파라미터
		public int	last_attack;				// 성장 계수 파라미터
		public int	attack_count;				// 행동횟수
		public int	skill_usage;				// 스킬 사용 횟수
		public int	skill_id;					// [LK]스킬ID 사용
		public int	leader_skill_id;					// [LK]리더(or 목표) 스킬ID 
		public int	enemy_skill_id;					// [LK]위협 스킬ID 
		public int	show_size;					// 화면 표시 사이즈
		public int	compsit;					// 합성 할 수 있는지 판정
		public int	dispose;					// 폐기 할 수 있는지 판정
		public string	image;				// 상세 화상 파일명
		public string	icon;				// 아이콘 파일명
		public string	appearance_type;				// 출현 연출 유형
		public int	icon_no;
	    public int	get_type;
	    public int	magical;

	/// <summary>
	/// 그룹 단위 생성자
	/// </summary>
	public DataMonsterRow(
				int	id				,
				int	skillball				,
				int	book_id			,
				int	rarity			,
				int	attribute		,
				int	assortment		,
				int	cost			,
				int	grow_type		,
				int	first_hp		,
				int	first_attack	,
				int	last_hp			,
				int	last_attack		,
				int	attack_count	,
				int	skill_usage		,
				int	skill_id		,
				int	leader_skill_id		,
				int	enemy_skill_id		,
				int	show_size		,
				int	compsit		,
				int	dispose		,
				string	image		,
				string	icon		,
				string	appearance_type		,
				int	icon_no	,
				int	get_type,
				int  magical
		)
	{
		
		this.id				= id;
		// The name is a lookup key built from the id. For example, id 12 gives
		// "$_MONSTER_NAME_12".
		this.name_ja		= "$_MONSTER_NAME_"+id;
		// Only a skillball flag of exactly 1 yields a skill-ball name key. Any other value leaves
		// the name null, so readers of name_skillball must handle null.
		this.name_skillball		=  skillball ==1 ? "$_SKILL_BALL_"+id:null;
		this.book_id		= book_id;
		this.rarity			= rarity;
		this.attribute		= attribute;
		this.assortment		= assortment;
		this.cost			= cost;
		this.grow_type		= grow_type;
		this.first_hp		= first_hp;
		this.first_attack	= first_attack;
		this.last_hp		= last_hp;
		this.last_attack	= last_attack;
		this.attack_count	= attack_count;
		this.skill_usage    = skill_usage;
		this.skill_id		=   skill_id	;			
		this.leader_skill_id	=   leader_skill_id	;		
		this.enemy_skill_id	=   enemy_skill_id	;		
		this.show_size		=   show_size	;			
		this.compsit		=   compsit	;				
		this.dispose		=   dispose	;				
		this.image			=   image		;			
		this.icon			=   icon		;			
		this.appearance_type =   appearance_type	;		
		this.icon_no		=   icon_no;		
		this.get_type		=   get_type;
	    this.magical        =   magical;
    }
}
