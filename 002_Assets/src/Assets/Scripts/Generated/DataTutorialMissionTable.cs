/**************************************************
* 
* DataTutorialMissionTable.cs --- Database access class: exMission (tutorial)
*
**************************************************/

//------------------------------------------------
// Row Data.
//
public class DataTutorialMissionRow{
	public int id;
	public int area_id;
	public int priority;
	/// <summary>
	/// Every shown row puts a "$_"-prefixed key here, which StaticMessage.GetMessage maps to
	/// translated text, or strips of its prefix if the key is missing.
	/// </summary>
	public string name_ja;
	public string name_en;
	public int bgm_id;
	public int bgm_boss_id;
	public string background_image;
	public int stage_model_id;
	public int speed;
	public int bounce;
	public int stamina;
	public int default_coin;
	public int clear_bonus_coin;
	public int clear_exp;
	public int comp_bonus_monster_id;
	public int comp_bonus_monster_lv;
	public int comp_bonus_monster_skill;
	// コンストラクタ.
	public DataTutorialMissionRow(
		int id, 
		int area_id, 
		int priority, 
		string name_ja, 
		string name_en, 
		int bgm_id, 
		int bgm_boss_id, 
		string background_image, 
		int stage_model_id, 
		int speed, 
		int bounce, 
		int stamina, 
		int default_coin, 
		int clear_bonus_coin, 
		int clear_exp, 
		int comp_bonus_monster_id, 
		int comp_bonus_monster_lv, 
		int comp_bonus_monster_skill 
	){
		// Assigns all eighteen arguments positionally. A string passed where an int is expected
		// fails to compile, but two swapped ints or two swapped strings do not.
		this.id = id;
		this.area_id = area_id;
		this.priority = priority;
		this.name_ja = name_ja;
		this.name_en = name_en;
		this.bgm_id = bgm_id;
		this.bgm_boss_id = bgm_boss_id;
		this.background_image = background_image;
		this.stage_model_id = stage_model_id;
		this.speed = speed;
		this.bounce = bounce;
		this.stamina = stamina;
		this.default_coin = default_coin;
		this.clear_bonus_coin = clear_bonus_coin;
		this.clear_exp = clear_exp;
		this.comp_bonus_monster_id = comp_bonus_monster_id;
		this.comp_bonus_monster_lv = comp_bonus_monster_lv;
		this.comp_bonus_monster_skill = comp_bonus_monster_skill;
	}
}
public class DataTutorialMissionTable{
	public DataTutorialMissionTable(){}
	/// <summary>
	/// Shared static rows, null until CreateTable runs, and assignable only inside this class.
	/// </summary>
	public static DataTutorialMissionRow[] Data {get; private set;}
	
	//------------------------------------------------
	//
	public static void CreateTable(){
		// An existing non-empty array is kept, so the build happens at most once while Data stays
		// non-empty.
		if( Data != null && 0 < Data.Length )
			return;
		// Three missions, 101 to 103, all in area_id 1 with the same background image and stage
		// values. priority runs opposite to id: 3, 2, 1. clear_exp is 150 for 101 and 180 for the
		// other two, and comp_bonus_monster_id is 0 in every row. The ids match the mission_id
		// values used by the enemy, round and getmonster tables.
		Data = new DataTutorialMissionRow[]{
			new DataTutorialMissionRow(
				101,
				1,
				3,
				"$_TUTORIAL_MISSION_TITLE_1",
				"",
				1,
				2,
				"mis_bg_01_Village",
				1,
				1,
				16,
				1,
				10,
				200,
				150,
				0,
				1,
				1
			),
			new DataTutorialMissionRow(
				102,
				1,
				2,
				"$_TUTORIAL_MISSION_TITLE_2",
				"",
				1,
				2,
				"mis_bg_01_Village",
				1,
				1,
				16,
				1,
				10,
				200,
				180,
				0,
				1,
				1
			),
			new DataTutorialMissionRow(
				103,
				1,
				1,
				"$_TUTORIAL_MISSION_TITLE_3",
				"",
				1,
				2,
				"mis_bg_01_Village",
				1,
				1,
				16,
				1,
				10,
				200,
				180,
				0,
				1,
				1
			),
		};
		
	}
}
