/**************************************************
* 
* DataTutorialGachaTable.cs --- Database access class: exGacha (tutorial)
*
**************************************************/


//------------------------------------------------
// Row Data.
//
public class DataTutorialGachaRow{
	public int id;
	public int partner_id;
	public int monster_id;
	public int ratio;
	/// <summary>
	/// Stores the four values in order. ratio is a plain int, and every shown value fits well
	/// inside its range.
	/// </summary>
	public DataTutorialGachaRow(
		int id, 
		int partner_id, 
		int monster_id, 
		int ratio 
	){
		this.id = id;
		this.partner_id = partner_id;
		this.monster_id = monster_id;
		this.ratio = ratio;
	}
}
public class DataTutorialGachaTable{
	public DataTutorialGachaTable(){}
	/// <summary>
	/// Shared static rows, null until CreateTable first runs.
	/// </summary>
	public static DataTutorialGachaRow[] Data {get; private set;}
	
	//------------------------------------------------
	//
	public static void CreateTable(){
		// Returns early once a non-empty array exists, so repeated calls keep the same instance.
		if( Data != null && 0 < Data.Length )
			return;
		// Sixteen rows grouped by partner_id 1, 2 and 3, the same ids used in
		// DataTutorialPartnerTable. The ratios in each group add to 10,000,000. Partner 1 has 5 ×
		// 2,000,000. Partner 2 has 5 × 1,700,000 plus 1,500,000 for 5021. Partner 3 has 5 ×
		// 2,000,000. Monster 5010 appears in all three groups.
		Data = new DataTutorialGachaRow[]{
			new DataTutorialGachaRow(
				1,
				1,
				5010,
				2000000
			),
			new DataTutorialGachaRow(
				2,
				1,
				5011,
				2000000
			),
			new DataTutorialGachaRow(
				3,
				1,
				5021,
				2000000
			),
			new DataTutorialGachaRow(
				4,
				1,
				5029,
				2000000
			),
			new DataTutorialGachaRow(
				5,
				1,
				5030,
				2000000
			),
			new DataTutorialGachaRow(
				6,
				2,
				5010,
				1700000
			),
			new DataTutorialGachaRow(
				7,
				2,
				5011,
				1700000
			),
			new DataTutorialGachaRow(
				8,
				2,
				5014,
				1700000
			),
			new DataTutorialGachaRow(
				9,
				2,
				5021,
				1500000
			),
			new DataTutorialGachaRow(
				10,
				2,
				5029,
				1700000
			),
			new DataTutorialGachaRow(
				11,
				2,
				5030,
				1700000
			),
			new DataTutorialGachaRow(
				12,
				3,
				5010,
				2000000
			),
			new DataTutorialGachaRow(
				13,
				3,
				5011,
				2000000
			),
			new DataTutorialGachaRow(
				14,
				3,
				5014,
				2000000
			),
			new DataTutorialGachaRow(
				15,
				3,
				5021,
				2000000
			),
			new DataTutorialGachaRow(
				16,
				3,
				5030,
				2000000
			),
		};
		
	}
}
