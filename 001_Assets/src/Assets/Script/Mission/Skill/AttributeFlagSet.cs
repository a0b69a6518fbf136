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
		case AttackLogic.ATTR_FIRE  : return Fire  ;
		case AttackLogic.ATTR_WATER : return Water ;
		case AttackLogic.ATTR_TREE  : return Tree  ;
		case AttackLogic.ATTR_SHADOW: return Shadow;
		case AttackLogic.ATTR_LIGHT : return Light ;
		case AttackLogic.ATTR_NOTHING             : return Nothing;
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
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_A        :
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_B        :
				Fire = true; break;
				
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUID_A      :
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUID_B      :
				Water = true; break;
				
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_A        :
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_B        :
				Tree = true; break;
				
			case SkillFilter.CHANGE_ATTRIBUTE_SHADE_A       :
			case SkillFilter.CHANGE_ATTRIBUTE_SHADE_B       :
				Shadow= true; break;

			case SkillFilter.CHANGE_ATTRIBUTE_SHINE_A       :
			case SkillFilter.CHANGE_ATTRIBUTE_SHINE_B       :
				Light = true; break;

			case SkillFilter.CHANGE_ATTRIBUTE_NONE_A        :
			case SkillFilter.CHANGE_ATTRIBUTE_NONE_B        :
				Nothing = true; break;

			case SkillFilter.CHANGE_ATTRIBUTE_BURN_A_SHINE  :
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_X_SHINE  : Fire = true; Water = true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_A_WOOD   :
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_X_WOOD   : Fire = true; Tree  = true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_A_SHADE  :
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_X_SHADE  : Fire = true; Shadow= true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_A_NONE   :
			case SkillFilter.CHANGE_ATTRIBUTE_BURN_X_NONE   : Fire = true; Light = true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_A_SHINE:
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_X_SHINE: Water= true; Tree  = true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_A_SHADE:
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_X_SHADE: Water= true; Shadow= true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_A_NONE :
			case SkillFilter.CHANGE_ATTRIBUTE_LIQUIT_X_NONE : Water= true; Light = true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_A_SHINE  :
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_X_SHINE  : Tree = true; Shadow= true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_A_SHADE  :
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_X_SHADE  : Tree = true; Light = true; break;
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_A_NONE   :
			case SkillFilter.CHANGE_ATTRIBUTE_WOOD_X_NONE   : Shadow=true; Light = true; break;
		}
	}
}
