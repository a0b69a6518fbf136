/*
 * Fills the static Data map with fixed values for keys 1 through 14; Data stays null until Create
 * runs, and each call replaces it.
 */
using System.Collections.Generic;

public class MonsterLevelMaxTable
{
	public static Dictionary<int, int> Data { get; private set; }
	
	public static void Create()
	{
		Data = new Dictionary<int, int>();
		Data[1] = 20;
		Data[2] = 25;
		Data[3] = 30;
		Data[4] = 35;
		Data[5] = 40;
		Data[6] = 45;
		Data[7] = 60;
		Data[8] = 65;
		Data[9] = 70;
		Data[10] = 75;
		Data[11] = 80;
		Data[12] = 85;
		Data[13] = 90;
		Data[14] = 95;
	}
}
