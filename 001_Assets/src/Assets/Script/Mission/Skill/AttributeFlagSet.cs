/*
 * Holds six flags, one per attribute including none, for a boost or fever skill. SetFlag maps a
 * skill id to one or two flags and only ever sets flags to true, so it adds to what is already
 * set. Init clears first, so it gives exactly the flags of that skill. An unknown id leaves every
 * flag as it was. IsCollide is true when the two sets share at least one flag. For example,
 * FireWaterFever (Fire, Water) collides with FireTreeBoost (Fire, Tree) but not with
 * TreeLightBoost (Tree, Light). IsEnable returns false for any attribute value it does not list.
 */
using UnityEngine;
using Dorbetor.PELRILIO.DragonFever.Protocol;

public class AttributeFlagSet
{
	public bool Fire   ;
	public bool Water  ;
	public bool Tree   ;
	public bool Shadow ;
	public bool Light  ;
	public bool Nothing;
	
	public bool IsEnable(int attribute)
	{
		switch (attribute)
		{
		case MonsterDefines.Attribute.A_FIRE: return Fire  ;
		case MonsterDefines.Attribute.A_WATER: return Water ;
		case MonsterDefines.Attribute.A_WOOD: return Tree  ;
		case MonsterDefines.Attribute.A_DARK: return Shadow;
		case MonsterDefines.Attribute.A_LIGHT: return Light ;
		case MonsterDefines.Attribute.A_NONE            : return Nothing;
		default: return false;
		}
	}

	public void ClearFlag()
	{
		Fire    = false;
		Water   = false;
		Tree    = false;
		Shadow  = false;
		Light   = false;
		Nothing = false;
	}

	public void Init(int skillId)
	{
		ClearFlag ();
		SetFlag(skillId);
	}

	public bool IsCollide(AttributeFlagSet src)
	{
		if (Fire   && src.Fire  ) return true;
		if (Water  && src.Water ) return true;
		if (Tree   && src.Tree  ) return true;
		if (Shadow && src.Shadow) return true;
		if (Light  && src.Light ) return true;
		if (Nothing && src.Nothing) return true;
		return false;
	}

	public void SetFlag(int skillId)
	{
		switch (skillId)
		{
			case SkillIds.FlareBoost        :
			case SkillIds.FlareFever        :
				Fire = true; break;
				
			case SkillIds.AquaBoost      :
			case SkillIds.AquaFever      :
				Water = true; break;
				
			case SkillIds.TreeBoost        :
			case SkillIds.TreeFever        :
				Tree = true; break;
				
			case SkillIds.DarkBoost       :
			case SkillIds.DarkFever       :
				Shadow= true; break;

			case SkillIds.LightBoost       :
			case SkillIds.LightFever       :
				Light = true; break;

			case SkillIds.ClearBoost        :
			case SkillIds.ClearFever        :
				Nothing = true; break;

			case SkillIds.FireWaterBoost  :
			case SkillIds.FireWaterFever  : Fire = true; Water = true; break;
			case SkillIds.FireTreeBoost   :
			case SkillIds.FireTreeFever   : Fire = true; Tree  = true; break;
			case SkillIds.FireShadowBoost  :
			case SkillIds.FireShadowFever  : Fire = true; Shadow= true; break;
			case SkillIds.FireLightBoost   :
			case SkillIds.FireLightFever   : Fire = true; Light = true; break;
			case SkillIds.WaterTreeBoost:
			case SkillIds.WaterTreeFever: Water= true; Tree  = true; break;
			case SkillIds.WaterShadowBoost:
			case SkillIds.WaterShadowFever: Water= true; Shadow= true; break;
			case SkillIds.WaterLightBoost :
			case SkillIds.WaterLightFever : Water= true; Light = true; break;
			case SkillIds.TreeShadowBoost  :
			case SkillIds.TreeShadowFever  : Tree = true; Shadow= true; break;
			case SkillIds.TreeLightBoost  :
			case SkillIds.TreeLightFever  : Tree = true; Light = true; break;
			case SkillIds.ShadowLightBoost   :
			case SkillIds.ShadowLightFever   : Shadow=true; Light = true; break;
		}
	}
}
