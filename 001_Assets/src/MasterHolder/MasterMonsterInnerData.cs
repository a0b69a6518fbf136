/*
 * Unity asset holding one monster's master values: identity, rarity, attribute, cost, start and
 * final HP and attack for growth, attack turn, size, skill values, display texts and image file
 * names.
 */
using UnityEngine;

public class MasterMonsterInnerData : ScriptableObject 
{
	public int id;
	public string viewName;
	public int bookNo;
	public int rarity;
	public int attribute;
	public int tribe;
	public int cost;
	public int growthType;
	public int hpStart;
	public int hpFinal;
	public int attackPointStart;
	public int attackPointFinal;
	public int attackTurn;
	public int size;
	public int skillId;
	public int skillSpeed;
	public string skillName;
	public string imageFile;
	public string iconFile;
	public string detail;
}
