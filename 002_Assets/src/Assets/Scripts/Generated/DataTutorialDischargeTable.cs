/**************************************************
*
* DataTutorialDischargeTable.cs --- Database access class: exDischarge (tutorial)
*
**************************************************/


public class DataTutorialDischargeTable{
	/// <summary>
	/// Every member is static, so instances carry no state and the table is used through the class
	/// itself.
	/// </summary>
	public DataTutorialDischargeTable(){}
	/// <summary>
	/// One array shared by all callers. It stays null until CreateTable has run, and only this
	/// class can assign it, though callers can still replace elements of the returned array.
	/// </summary>
	public static DataTutorialDischargeRow[] Data {get; private set;}
	
	//------------------------------------------------
	//
	public static void CreateTable(){
		// A non-null, non-empty array counts as already built. Repeated calls therefore return
		// early and keep the same array instance along with any changes made to its elements.
		if( Data != null && 0 < Data.Length )
			return;
		// Fifty rows in five blocks of ten. The first value runs 1 to 50, and the second is shared
		// within a block and equals an id in DataTutorialEnemyTable: 1010101, 1010102, 1010201,
		// 1020101 or 1030101. The third value steps 10, 20 … 100 inside each block. In the first
		// two blocks, only the row with third value 100 has a nonzero value, 8 in the fourth
		// position. Row 23 is (23, 1010201, 30, 0, 0, 4).
		Data = new DataTutorialDischargeRow[]{
			new DataTutorialDischargeRow(
				1,
				1010101,
				10,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				2,
				1010101,
				20,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				3,
				1010101,
				30,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				4,
				1010101,
				40,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				5,
				1010101,
				50,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				6,
				1010101,
				60,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				7,
				1010101,
				70,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				8,
				1010101,
				80,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				9,
				1010101,
				90,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				10,
				1010101,
				100,
				8,
				0,
				0
			),
			new DataTutorialDischargeRow(
				11,
				1010102,
				10,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				12,
				1010102,
				20,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				13,
				1010102,
				30,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				14,
				1010102,
				40,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				15,
				1010102,
				50,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				16,
				1010102,
				60,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				17,
				1010102,
				70,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				18,
				1010102,
				80,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				19,
				1010102,
				90,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				20,
				1010102,
				100,
				8,
				0,
				0
			),
			new DataTutorialDischargeRow(
				21,
				1010201,
				10,
				0,
				10,
				0
			),
			new DataTutorialDischargeRow(
				22,
				1010201,
				20,
				0,
				10,
				0
			),
			new DataTutorialDischargeRow(
				23,
				1010201,
				30,
				0,
				0,
				4
			),
			new DataTutorialDischargeRow(
				24,
				1010201,
				40,
				0,
				0,
				4
			),
			new DataTutorialDischargeRow(
				25,
				1010201,
				50,
				0,
				0,
				4
			),
			new DataTutorialDischargeRow(
				26,
				1010201,
				60,
				2,
				0,
				0
			),
			new DataTutorialDischargeRow(
				27,
				1010201,
				70,
				2,
				0,
				0
			),
			new DataTutorialDischargeRow(
				28,
				1010201,
				80,
				2,
				0,
				0
			),
			new DataTutorialDischargeRow(
				29,
				1010201,
				90,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				30,
				1010201,
				100,
				0,
				10,
				0
			),
			new DataTutorialDischargeRow(
				31,
				1020101,
				10,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				32,
				1020101,
				20,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				33,
				1020101,
				30,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				34,
				1020101,
				40,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				35,
				1020101,
				50,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				36,
				1020101,
				60,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				37,
				1020101,
				70,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				38,
				1020101,
				80,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				39,
				1020101,
				90,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				40,
				1020101,
				100,
				8,
				3,
				4
			),
			new DataTutorialDischargeRow(
				41,
				1030101,
				10,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				42,
				1030101,
				20,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				43,
				1030101,
				30,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				44,
				1030101,
				40,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				45,
				1030101,
				50,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				46,
				1030101,
				60,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				47,
				1030101,
				70,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				48,
				1030101,
				80,
				0,
				0,
				0
			),
			new DataTutorialDischargeRow(
				49,
				1030101,
				90,
				0,
				2,
				0
			),
			new DataTutorialDischargeRow(
				50,
				1030101,
				100,
				8,
				3,
				4
			),
		};
		
	}
}
