/*
 * Unity asset wrapping an array of MasterMonsterInnerData entries.
 */
using UnityEngine;

public class MasterMonsterData : ScriptableObject 
{
	public MasterMonsterInnerData[] innerData;
}
