/*
 * Unity asset holding one enemy's hit points, attack turns, attack and defense points, appearance
 * value, experience and coin drop entries.
 */
using UnityEngine;

public class EnemyMonsterInnerData : ScriptableObject 
{
	// acutalkeyが重複する場合がある
	public int key;
	public int id;
	public int hp;
	public int hpMax;
	public int attackTurn;
	public int attackTurnMax;
	public int attackPoint;
	public int defensePoint;
	public int appearance;
	public int exp;
	public EnemyMonsterCoinData[] coinData;
}
