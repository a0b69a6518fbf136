/**************************************************
* 
* DataTutorialRoundTable.cs --- Database access class: exRound (tutorial)
*
**************************************************/


//------------------------------------------------
// Row Data.
//
public class DataTutorialRoundRow{
	public int id;
	public int mission_id;
	public int round_no;
	public int gem_rate;
	public int lot_type;
	public int log_num;
	public DataTutorialRoundRow(
		int id, 
		int mission_id, 
		int round_no, 
		int gem_rate, 
		int lot_type, 
		int log_num 
	){
		this.id = id;
		this.mission_id = mission_id;
		this.round_no = round_no;
		this.gem_rate = gem_rate;
		this.lot_type = lot_type;
		this.log_num = log_num;
	}
}
public class DataTutorialRoundTable{
	/// <summary>
	/// IMPARTIALITY and EXCLUDE are the two named values for lot_type. Every row shown uses 2,
	/// which equals EXCLUDE.
	/// </summary>
	public const int IMPARTIALITY = 1;
	public const int EXCLUDE = 2;
	public DataTutorialRoundTable(){}
	public static DataTutorialRoundRow[] Data {get; private set;}
	
	//------------------------------------------------
	//
	public static void CreateTable(){
		if( Data != null && 0 < Data.Length )
			return;
		// Four rounds, one for each round_id in DataTutorialEnemyTable. Mission 101 has round_no 1
		// and 2, while 102 and 103 have one round each. Only round 10301 has a nonzero gem_rate,
		// 5. log_num is 2 for 10101 and 1 elsewhere.
		Data = new DataTutorialRoundRow[]{
			new DataTutorialRoundRow(
				10101,
				101,
				1,
				0,
				2,
				2
			),
			new DataTutorialRoundRow(
				10102,
				101,
				2,
				0,
				2,
				1
			),
			new DataTutorialRoundRow(
				10201,
				102,
				1,
				0,
				2,
				1
			),
			new DataTutorialRoundRow(
				10301,
				103,
				1,
				5,
				2,
				1
			),
		};
	}
}
