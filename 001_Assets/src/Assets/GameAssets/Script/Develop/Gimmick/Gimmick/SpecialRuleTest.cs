/*
 * Debug button that, on a tap, builds a special rule with SpecialRuleFactory.Create from the first
 * four text fields and registers it with the mission.
 */
using UnityEngine;

public class SpecialRuleTest : MonoBehaviour
{
	public UIButton button;
	public AnimationObject animTest;
	
	public SpriteText txtSkillId;
	public SpriteText txtSkillTime;
	public SpriteText txtSkillValue;
	public SpriteText txtSkillLevel;
	public SpriteText txtSkillLevelUpValue;
	public SpriteText txtSkillLevelUpTarget;
	
	void Start ()
	{
		button.AddInputDelegate(OnInputTestButton);
	}
	
	public void OnInputTestButton( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			animTest.StartAnimation(AnimationObject.SimpleSmall);
			// int.Parse throws on empty or non-numeric text, so nothing is registered unless all
			// four fields hold integers.
			MissionGlobal.SpecialRule.RegistRule(
				SpecialRuleFactory.Create(
					int.Parse(txtSkillId.Text ),
					int.Parse(txtSkillTime.Text),
					int.Parse(txtSkillValue.Text),
					int.Parse(txtSkillLevel.Text) ) );
		}
	}
}
