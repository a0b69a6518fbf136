/**************************************************
* 
* DataTutorialEnemyTable.cs --- Database access class: exEnemy (tutorial)
*
**************************************************/


//------------------------------------------------
// Row Data.
//
public class DataTutorialEnemyRow{
	public int id;
	public int mission_id;
	public int round_no;
	public int round_id;
	public int monster_id;
	public int health;
	public int attack;
	public int attack_turn;
	public int entrance_rate;
	/// <summary>
	/// Copies each argument into the field of the same name, in declaration order. All nine are
	/// int, so two swapped arguments still compile and silently land in the wrong fields.
	/// </summary>
	public DataTutorialEnemyRow(
		int id, 
		int mission_id, 
		int round_no, 
		int round_id, 
		int monster_id, 
		int health, 
		int attack, 
		int attack_turn, 
		int entrance_rate 
	){
		this.id = id;
		this.mission_id = mission_id;
		this.round_no = round_no;
		this.round_id = round_id;
		this.monster_id = monster_id;
		this.health = health;
		this.attack = attack;
		this.attack_turn = attack_turn;
		this.entrance_rate = entrance_rate;
	}
}
public class DataTutorialEnemyTable{
	public DataTutorialEnemyTable(){}
	/// <summary>
	/// Shared static rows, null until CreateTable runs. Only this class assigns it.
	/// </summary>
	public static DataTutorialEnemyRow[] Data {get; private set;}
	
	//------------------------------------------------
	//
	public static void CreateTable(){
		// A non-empty existing array counts as built, so later calls keep it and return.
		if( Data != null && 0 < Data.Length ){
			return;
		}
		// Five rows. Each id is one of the second values in DataTutorialDischargeTable, each
		// round_id matches a DataTutorialRoundTable id, and mission_id is 101, 102 or 103. Mission
		// 101 has two rows in round 1 and one in round 2.
		Data = new DataTutorialEnemyRow[]{
			new DataTutorialEnemyRow(
				1010101,
				101,
				1,
				10101,
				1001,
				600,
				125,
				999,
				100
			),
			new DataTutorialEnemyRow(
				1010102,
				101,
				1,
				10101,
				1002,
				600,
				125,
				999,
				100
			),
			new DataTutorialEnemyRow(
				1010201,
				101,
				2,
				10102,
				3015,
				600,
				125,
				999,
				100
			),
			new DataTutorialEnemyRow(
				1020101,
				102,
				1,
				10201,
				4017,
				600,
				125,
				15,
				100
			),
			new DataTutorialEnemyRow(
				1030101,
				103,
				1,
				10301,
				3028,
				600,
				125,
				10,
				100
			),
		};
	}
}
