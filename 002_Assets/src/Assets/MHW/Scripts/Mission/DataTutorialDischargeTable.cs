/*
 * Holds one row of tutorial discharge data as public integer fields, which the constructor copies
 * straight from its arguments without any checks.
 */
using UnityEngine;

public class DataTutorialDischargeRow
{
	public int id;
	public int enemyset_id;
	public int damage_rate;
	public int silver_num;
	public int gold_num;
	public int green_num;
	public DataTutorialDischargeRow( int id, int enemyset_id, int damage_rate, int silver_num, int gold_num, int green_num)
	{
		this.id		= id;
		this.enemyset_id	= enemyset_id;
		this.damage_rate	= damage_rate;
		this.silver_num	= silver_num;
		this.gold_num	= gold_num;
		this.green_num	= green_num;
	}
}
