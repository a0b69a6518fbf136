/**************************************************
* 
* DataTutorialGetmonsterTable.cs --- Database access class: exGetMonster (tutorial)
*
**************************************************/


//------------------------------------------------
// Row Data.
//
public class DataTutorialGetmonsterRow{
	public int id;
	public int mission_id;
	public int is_rare;
	public int rate;
	public int monster_id;
	public int level;
	public int skill_level;
	/// <summary>
	/// Copies the seven int arguments into the same-named fields in order, so argument order must
	/// match the field list.
	/// </summary>
	public DataTutorialGetmonsterRow(
		int id, 
		int mission_id, 
		int is_rare, 
		int rate, 
		int monster_id, 
		int level, 
		int skill_level 
	){
		this.id = id;
		this.mission_id = mission_id;
		this.is_rare = is_rare;
		this.rate = rate;
		this.monster_id = monster_id;
		this.level = level;
		this.skill_level = skill_level;
	}
}
public class DataTutorialGetmonsterTable{
	public DataTutorialGetmonsterTable(){}
	public static DataTutorialGetmonsterRow[] Data {get; private set;}
	
	/// <summary>
	/// Builds the rows once. A non-empty existing array makes later calls return at once.
	/// </summary>
	public static void CreateTable(){
		if( Data != null && 0 < Data.Length )
			return;
		// Four rows, two each for missions 102 and 103, with rate 100 and level and skill_level 1.
		// Within each mission, the row with is_rare 0 names monster 1001 and the row with is_rare
		// 1 names 2001. Mission 101 has no rows here.
		Data = new DataTutorialGetmonsterRow[]{
			new DataTutorialGetmonsterRow(
				1,
				102,
				0,
				100,
				1001,
				1,
				1
			),
			new DataTutorialGetmonsterRow(
				2,
				102,
				1,
				100,
				2001,
				1,
				1
			),
			new DataTutorialGetmonsterRow(
				3,
				103,
				0,
				100,
				1001,
				1,
				1
			),
			new DataTutorialGetmonsterRow(
				4,
				103,
				1,
				100,
				2001,
				1,
				1
			),
		};
		
	}
}
