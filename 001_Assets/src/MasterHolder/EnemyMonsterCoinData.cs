/*
 * Unity asset holding a drop ratio, three coin amounts and a used flag.
 */
using UnityEngine;

public class EnemyMonsterCoinData : ScriptableObject 
{
	public int ratio;
	public int silver;
	public int gold;
	public int green;
	public bool used;
}
