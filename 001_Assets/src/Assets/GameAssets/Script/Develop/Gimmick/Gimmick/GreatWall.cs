/*
 * Debug button that, on a tap, starts a fixed skill owned by the monster in the first monster
 * panel and adds it to that panel's active skills.
 */
using UnityEngine;

public class GreatWall : MonoBehaviour
{
	public UIButton button;
	public AnimationObject animTest;
	
	void Start ()
	{
		button.AddInputDelegate(OnInputTestButton);
	}
	
	public void OnInputTestButton( ref POINTER_INFO ptr )
	{
		if( ptr.evt == POINTER_INFO.INPUT_EVENT.TAP )
		{
			animTest.StartAnimation(AnimationObject.SimpleSmall);
			// The constructor arguments are literals, so every tap starts the same skill.
			DummyMonsterSkillInfo skill_info = new DummyMonsterSkillInfo(103, 120.0f, 0, 1, 2, 2);
			skill_info.SetOwner(MissionGlobal.Stage.GUI2D.GetMonsterPanel(0).GetMonsterInfo());
			MissionGlobal.Skill.StartSkill(skill_info);
			MissionGlobal.Stage.GUI2D.GetMonsterPanel(0).AddActiveSkill(skill_info);
		}
	}
}
