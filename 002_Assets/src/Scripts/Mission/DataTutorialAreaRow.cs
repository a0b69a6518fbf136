/*
 * Keeps one static array of tutorial area rows that CreateTable builds on first use; Data stays
 * null until that call, and later calls keep the existing array.
 */
using UnityEngine;


public class DataTutorialAreaRow
{
	public int id;
	public int priority;
	public int present_group_id;
	public string name_ja;
	public string name_en;

	public DataTutorialAreaRow( int id, int priority,  int present_group_id, string name_ja, string name_en )
	{
		this.id		= id;
		this.priority	= priority;
		this.present_group_id	= present_group_id;
		this.name_ja	= name_ja;
		this.name_en	= name_en;
	}
}


public class DataTutorialAreaTable
{
	public static DataTutorialAreaRow[] Data { get; private set; }
	
	public static void CreateTable()
	{		
		// A filled array is kept as is, while a null or empty one is rebuilt, so the rows are
		// created only once.
		if(Data != null && Data.Length > 0){
			return;
		}
		Data = new DataTutorialAreaRow[]
{
	new DataTutorialAreaRow( 1, 19, 0, "$_TUTORIAL_MISSION_AREA_1" , string.Empty),//1 id 
	new DataTutorialAreaRow( 2, 19, 0, "$_TUTORIAL_MISSION_AREA_2" , string.Empty),//2 id 
};
	}
}
