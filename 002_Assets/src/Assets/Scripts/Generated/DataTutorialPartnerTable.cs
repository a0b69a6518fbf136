/**************************************************
* 
* DataTutorialPartnerTable.cs --- Database access class: exPartner (tutorial)
*
**************************************************/


//------------------------------------------------
// Row Data.
//
public class DataTutorialPartnerRow{
	public int partner_id;
	public int monster_id_before;
	public int monster_id_after;
	/// <summary>
	/// Stores the three ids in order, so keep monster_id_before ahead of monster_id_after.
	/// </summary>
	public DataTutorialPartnerRow(
		int partner_id, 
		int monster_id_before, 
		int monster_id_after 
	){
		this.partner_id = partner_id;
		this.monster_id_before = monster_id_before;
		this.monster_id_after = monster_id_after;
	}
}
public class DataTutorialPartnerTable{
	public DataTutorialPartnerTable(){}
	/// <summary>
	/// Shared static rows, null until CreateTable runs.
	/// </summary>
	public static DataTutorialPartnerRow[] Data {get; private set;}
	
	//------------------------------------------------
	//
	public static void CreateTable(){
		if( Data != null && 0 < Data.Length )
			return;
		// Three rows with partner_id 1 to 3, the groups used by DataTutorialGachaTable. In each
		// row, monster_id_after is monster_id_before + 1000, as in 5019 → 6019.
		Data = new DataTutorialPartnerRow[]{
			new DataTutorialPartnerRow(
				1,
				5019,
				6019
			),
			new DataTutorialPartnerRow(
				2,
				5002,
				6002
			),
			new DataTutorialPartnerRow(
				3,
				5007,
				6007
			),
		};
	}
}
