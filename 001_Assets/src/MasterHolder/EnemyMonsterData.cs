/*
 * Unity asset wrapping an array of EnemyMonsterInnerData entries.
 */
using UnityEngine;

public class EnemyMonsterData : ScriptableObject 
{
	public EnemyMonsterInnerData[] innerData;
}
